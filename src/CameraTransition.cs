using UnityEngine;

//! camera transitions used throughout the game
[ExecuteInEditMode]
public class CameraTransition : MonoBehaviour
{
    //! total length of transition
    public const float Duration = 2.5f;
    
    protected TwirlEffect Twirl;
    protected bool bRunning;
    protected bool bEnabled;

    protected float fTime;

    protected float FadeDuration;
    protected float FadeOutTime;

    protected PublicConstants.SimpleCallback DoneCallback;
    protected PublicConstants.SimpleCallback MidCallback;

    //! init, called from camera
    public void Wake()
    {
        Twirl = GetComponent<TwirlEffect>();

        if (Twirl == null)
        {
            // Without a TwirlEffect the component disables itself, and Begin would then fail on
            // the missing Twirl.
            enabled = false;
        }
        else
        {
            Twirl.enabled = false;
        }

        FadeOutTime = 0.5f;
        // The fade takes 1 s to black, holds black 0.5 s, then takes 1 s to fade back, ending at
        // 2.5 s, the Duration.
        FadeDuration = FadeOutTime * 2;
    }

    //! simple begin
    public void Begin()
    {
        Begin(null, null);
    }

    public void Begin(PublicConstants.SimpleCallback C,PublicConstants.SimpleCallback C2)
    {
        MidCallback = C;
        DoneCallback = C2;

        bRunning = true;
        bEnabled = true;
        fTime = 0.0f;
        Twirl.enabled = true;
        Twirl.angle = 0.0f;
    }

    //! begin manually tweening, so camera can remain active
    public void BeginManually(PublicConstants.SimpleCallback C, PublicConstants.SimpleCallback C2)
    {
        MidCallback = C;
        DoneCallback = C2;

        bEnabled = true;
        fTime = 0.0f;
        Twirl.enabled = true;
        Twirl.angle = 0.0f;
    }

    public void End()
    {
        Twirl.enabled = false;
        Twirl.angle = 0.0f;
        bRunning = false;
        bEnabled = false;
    }

    void Do_Test_Input()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            Begin();
        }
    }

    void Update()
    {
#if UNITY_EDITOR
        Do_Test_Input();
#endif

        if (bRunning)
        {
            ProcessUpdate(fTime + Time.deltaTime);
        }
    }

    //! advance the transition to the given time
    public void ProcessUpdate(float DeltaTime)
    {
        // The argument is an absolute elapsed time in seconds, not a delta.
        fTime = DeltaTime;

        // First half twirls from 0 to 180 degrees; second half unwinds from 180 back to 0.
        if (fTime <= Duration * 0.5f)
        {
            Twirl.angle = EZAnimation.circInOut(fTime,0.0f,180.0f,Duration * 0.5f);
        }
        else
        {

            // The mid callback fires once, on the first update past half time, when the screen is
            // fully black.
            if (MidCallback != null)
            {
                MidCallback();
                MidCallback = null;
            }

            if (fTime >= Duration)
            {
                Twirl.enabled = false;
                Twirl.angle = 0.0f;
                bRunning = false;
                bEnabled = false;
                // State is cleared before the done callback, so the callback can start a new
                // transition.
                if (DoneCallback != null)
                {
                    PublicConstants.SimpleCallback Done = DoneCallback;
                    DoneCallback = null;
                    Done();
                }
            }
            else
            {
                Twirl.angle = EZAnimation.circInOut(fTime-(Duration * 0.5f),180.0f,-180.0f,Duration * 0.5f);
            }
        }
    }


    Material mat;
    void OnPostRender()
    {
        if (bEnabled)
        {
            if (!mat)
            {
                // The material is created lazily, once, and requires the shader to be included in
                // the build.
                mat = new Material(Shader.Find("Studio/CameraFade"));
            }

            if (fTime <= FadeDuration)
            {
                mat.SetColor("_MainColor", new Color(0.0f, 0.0f, 0.0f, fTime / FadeDuration));
            }
            else if (fTime <= FadeDuration + FadeOutTime)
            {
                mat.SetColor("_MainColor", new Color(0.0f, 0.0f, 0.0f, 1.0f));
            }
            else
            {
                mat.SetColor("_MainColor", new Color(0.0f, 0.0f, 0.0f, 1.0f - (fTime - FadeDuration - FadeOutTime) / FadeDuration));
            }

            // Draws a full-screen quad in 0-1 orthographic space after the camera renders,
            // blending black at the computed alpha.
            GL.PushMatrix();
            GL.LoadOrtho(); // this effectively multiplies by the inverse-view-matrix
            // (or, to be more accurate, the view matrix is where inverted and multiplied as the ortho projection gets loaded)

            for (var pass = 0; pass < mat.passCount; ++pass)
            {
                mat.SetPass(pass);
                // draw a quad yo
                GL.Begin(GL.QUADS);
                GL.Vertex3(0, 0, 0.1f);
                GL.Vertex3(1, 0, 0.1f);
                GL.Vertex3(1, 1, 0.1f);
                GL.Vertex3(0, 1, 0.1f);
                GL.End();
            }
            GL.PopMatrix();
        }
    }
}
