/*
 * Wraps one camera. Wake caches its Camera, AudioListener and optional CameraTransition, wakes the
 * transition, and fits the viewport to 16:9 from the profile resolution or the screen size.
 * Resolution-change messages redo that fit. A screenshot request only sets a flag. The next
 * OnPostRender reads the frame into a mipmapped texture, takes mip level 3, which is one eighth
 * per side, and writes it as a PNG to the requested path.
 */
using UnityEngine;
using System.IO;

//! an individual camera in the game
public class GameCamera : MonoBehaviour
{
    protected Camera Cam;
    protected AudioListener Listener;

    protected CameraTransition Transition;

    protected string SteamScreenshotName;
    protected bool GrabSteamScreenshot;

    protected string ScreenshotName;
    protected bool  GrabScreenshot;
    protected Texture2D ScreenshotTex;
    protected Texture2D MiniTex;


    //! public access
    public  Camera GetCamera()
    {
        return Cam;
    }

    public void Wake()
    {
        Cam = GetComponent<Camera>();
        Transition = GetComponent<CameraTransition>();

        if (Transition != null)
        {
            // When a transition is present, it is woken here so it finds its twirl effect and fade
            // timings before any transition starts.
            Transition.Wake();
        }

        Listener = GetComponent<AudioListener>();

        // init resolution
        if (Application.isPlaying == true)
        {

            // The profile's stored resolution takes priority over the current screen size. In edit
            // mode no aspect fit is applied.
            ProfileManager P = ProfileManager.GetInstance();

            if (P != null)
            {
                int X;
                int Y;
                P.GetResolution(out X, out Y);
                SetAR(X, Y);
            }
            else
            {
                SetAR(Screen.width, Screen.height);
            }
        }

        // The texture is created with mipmaps because the thumbnail is read from one of its mip
        // levels.
        ScreenshotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);

    }

    public void TakeScreenshot(string F)
    {
        ScreenshotName = F;
        GrabScreenshot = true;
    }

    public void TakeScreenshotSteam(string F)
    {
        SteamScreenshotName = F;
        GrabSteamScreenshot = true;
    }

    void OnPostRender()
    {
        if (GrabScreenshot == true)
        {
            // The capture texture follows the screen when the resolution has changed since wake.
            if (ScreenshotTex.width != Screen.width || ScreenshotTex.height != Screen.height)
            {
                Destroy(ScreenshotTex);
                ScreenshotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
            }
            // OnPostRender runs after this camera renders, so ReadPixels captures the finished
            // frame. The final true recalculates the mipmaps.
            ScreenshotTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
            ScreenshotTex.Apply();

            // Mip level 3 is one eighth per side, matching width >> 3. A 1920x1080 screen gives
            // 240x135, and Max(1, ...) keeps tiny screens at one or more pixels.
            int MiniWidth = Mathf.Max(1, Screen.width >> 3);
            int MiniHeight = Mathf.Max(1, Screen.height >> 3);
            Color[] Buf = ScreenshotTex.GetPixels(3);

            MiniTex = new Texture2D(MiniWidth, MiniHeight, TextureFormat.RGB24, false);
            MiniTex.SetPixels(Buf);

            byte[] bytes = MiniTex.EncodeToPNG();
            // The PNG is written to ScreenshotName, creating the file or replacing an existing
            // one.
            File.WriteAllBytes(ScreenshotName, bytes);
            Destroy(MiniTex);

            GrabScreenshot = false;
        }
    }


    void OnEnable()
    {
        Messenger<Vector2>.AddListener(MessengerMessageType.ResolutionChanged, OnResolutionChanged);
    }

    void OnDisable()
    {
        Messenger<Vector2>.RemoveListener(MessengerMessageType.ResolutionChanged, OnResolutionChanged);
    }

    void OnResolutionChanged(Vector2 Res)
    {
        SetAR((int)Res.x, (int)Res.y);
    }

    //! return the camera transition
    public CameraTransition GetTransition()
    {
        return Transition;
    }

    void SetAR(int X, int Y)
    {
        float TargetAspect = 16.0f / 9.0f;
        float WindowAspect = (float)X / Y;

        // At 1920x1080 the window aspect equals 16/9, so ScaleHeight is 1 and the whole viewport
        // is used.
        float ScaleHeight = WindowAspect / TargetAspect;

        Camera CX = GetComponent<Camera>();

        // A window narrower than 16:9 gets bars top and bottom. At 4:3, ScaleHeight is 1.333 /
        // 1.778 = 0.75, so height is 0.75, centred at y = 0.125.
        if (ScaleHeight < 1.0f)
        {
            Rect R = CX.rect;

            R.width = 1.0f;
            R.height = ScaleHeight;
            R.x = 0.0f;
            R.y = (1 - ScaleHeight) / 2.0f;

            CX.rect = R;
        }
        else
        {
            // A window wider than 16:9 gets bars at the sides. At 21:9 (2.333), ScaleHeight is
            // 1.3125, width is 1 / 1.3125 ≈ 0.762, and x ≈ 0.119.
            float ScaleWidth = 1.0f / ScaleHeight;
            Rect R = CX.rect;

            R.width = ScaleWidth;
            R.height = 1.0f;
            R.x = (1 - ScaleWidth) / 2.0f;
            R.y = 0.0f;

            CX.rect = R;

        }
    }

    public void EnableListener()
    {
        Listener.enabled = true;
    }

    public void Enable()
    {
        // Enable and Disable do nothing until Wake has found a Camera.
        if (Cam)
        {
            Cam.enabled = true;
        }


    }

    public void Disable()
    {
        if (Cam)
        {
            Cam.enabled = false;
        }
    }

}
