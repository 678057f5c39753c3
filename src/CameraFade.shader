// The camera transition's fade: blends _MainColor over the screen by its alpha.
Shader "Studio/CameraFade"
{
    Properties
    {
        _MainColor ("Main Color", Color) = (0,0,0,0)
    }
    SubShader
    {
        Tags { "Queue" = "Overlay" }
        Pass
        {
            ZTest Always
            ZWrite Off
            Cull Off
            Blend SrcAlpha OneMinusSrcAlpha
            Color [_MainColor]
        }
    }
}
