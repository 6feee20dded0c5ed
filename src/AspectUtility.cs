/*
 * Applies the saved screen mode and reapplies it whenever the window size changes.
 * SetScreenViaMode reads the ScreenMode key (missing means full screen), records the screen size,
 * and starts a coroutine that waits for that size to change and then calls SetScreenViaMode again.
 * Full-screen and windowed modes force 1920x1080 and undo letterboxing. Letterbox mode restores
 * the stored desktop resolution and fits every child camera to the wanted aspect, with a black
 * background camera filling the bars.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AspectUtility : MonoBehaviour
{
    /// <summary>
    /// This is static, so SetCamera uses the ratio last set by any instance. It is copied from
    /// _wantedAspectRatio only in letterbox mode.
    /// </summary>
    public static float wantedAspectRatio;

    public float _wantedAspectRatio = 16f / 9f;
    private Camera[] cams;
    private Camera backgroundCam;
    private int lastScreenWidth;
    private int lastScreenHeight;
    private Coroutine resizeWaiter;

    private void Awake()
    {
        SetScreenViaMode();
    }

    public void SetScreenViaMode()
    {
        // Stopping the previous waiter first keeps repeated calls, including those from pause and
        // focus, from stacking coroutines.
        if (resizeWaiter != null)
            this.StopCoroutine(resizeWaiter);

        if (PlayerPrefs.HasKey("ScreenMode") == false)
        {
            SetFullScreenMode();
            lastScreenWidth = Screen.width;
            lastScreenHeight = Screen.height;
            
            resizeWaiter = this.StartCoroutine(ScreenResizeWaiter());
            
            return;
        }
        
        switch (PlayerPrefs.GetInt("ScreenMode"))
        {
            case 0:
                SetScreenLetterBoxMode();
                break;
            case 1:
                SetFullScreenMode();
                break;

            case 2:
                SetNoFullScreenMode();
                break;
            // Any other stored value changes nothing but still restarts the size watch.
            default:
                break;
        }

        lastScreenWidth = Screen.width;
        lastScreenHeight = Screen.height;

        resizeWaiter = this.StartCoroutine(ScreenResizeWaiter());
    }


    private IEnumerator ScreenResizeWaiter()
    {
        yield return new WaitUntil(() => IsChangedScreenSize());
        //WaitUntil에서 바꾼 화면 사이즈를 체크하여 다시 Resolution을 설정하고,
        //다시 스크린 리사이즈 감지 루틴을 호출 함해준다. 
        SetScreenViaMode();
    }

    private void SetFullScreenMode()
    {
        // The desktop resolution is stored once, before the first forced 1920x1080, so letterbox
        // mode can return to it later.
        if (PlayerPrefs.HasKey("OriginWidth") == false)
        {
            int width_origin = Screen.currentResolution.width;
            int height_origin = Screen.currentResolution.height;
            PlayerPrefs.SetInt("OriginWidth", width_origin);
            PlayerPrefs.SetInt("OriginHeight", height_origin);
        }
        ResetCameras();
        Screen.SetResolution(1920, 1080, true);
    }

    private void SetNoFullScreenMode()
    {
        if (PlayerPrefs.HasKey("OriginWidth") == false)
        {
            int width_origin = Screen.currentResolution.width;
            int height_origin = Screen.currentResolution.height;
            PlayerPrefs.SetInt("OriginWidth", width_origin);
            PlayerPrefs.SetInt("OriginHeight", height_origin);
        }
        ResetCameras();
        Screen.SetResolution(1920, 1080, false);
    }

    /// <summary>
    /// Undoes letterboxing: every remaining camera gets the full viewport and the background camera
    /// is destroyed.
    /// </summary>
    private void ResetCameras()
    {
        if (cams != null)
        {
            foreach (var cam in cams)
            {
                if (cam)
                    cam.rect = new Rect(0f, 0f, 1f, 1f);
            }
        }
        if (backgroundCam)
            Destroy(backgroundCam.gameObject);
    }

    private void SetScreenLetterBoxMode()
    {

        if (PlayerPrefs.HasKey("OriginWidth"))
        {
            int width_origin = PlayerPrefs.GetInt("OriginWidth");
            int height_origin = PlayerPrefs.GetInt("OriginHeight");
            Screen.SetResolution(width_origin, height_origin, true);
        }

        cams = this.gameObject.GetComponentsInChildren<Camera>();
        if (cams.Length != 0)
        {
            cams = this.gameObject.GetComponentsInChildren<Camera>();
        }
        if (cams.Length == 0)
        {
            Debug.LogError("No camera available");
            return;
        }

        Debug.Log("cam length : " + cams.Length);

        wantedAspectRatio = _wantedAspectRatio;
        foreach (var cam in cams)
        {
            SetCamera(cam);
        }
    }

    public void SetCamera(Camera cam)
    {
        float currentAspectRatio = (float)Screen.width / Screen.height;

        // Both ratios are truncated to two decimals before comparing. 16:9 (1.777...) and a
        // 1920x1080 screen both become 1.77, so the full viewport is kept.
        if ((int)(currentAspectRatio * 100) / 100f == (int)(wantedAspectRatio * 100) / 100f)
        {
            Debug.Log(" no nedd ");
            cam.rect = new Rect(0f, 0f, 1f, 1f);
            if (backgroundCam)
                Destroy(backgroundCam.gameObject);
            return;

        }
        
        if (currentAspectRatio > wantedAspectRatio)
        {
            // A wider screen gets side bars. At 2560x1080 the ratio is 2.370, so inset = 1 -
            // 1.777/2.370 = 0.25, and the viewport starts at x 0.125 with width 0.75.
            float inset = 1f - wantedAspectRatio / currentAspectRatio;
            Debug.Log(" pillar ");
            cam.rect = new Rect(inset / 2f, 0f, 1f - inset, 1f);
            Debug.Log(inset);
        }
        else
        {
            Debug.Log(" letter ");
            // A taller screen gets top and bottom bars. At 4:3, inset = 1 - 1.333/1.777 = 0.25,
            // giving y 0.125 and height 0.75.
            float inset = 1f - currentAspectRatio / wantedAspectRatio;
            cam.rect = new Rect(0f, inset / 2f, 1f, 1f - inset);

            Debug.Log(inset);
        }

        if (!backgroundCam)
        {
            Debug.Log("hihhi i 'm bg cam");
            GameObject obj = new GameObject("BackgroundCam", typeof(Camera));
            backgroundCam = obj.GetComponent<Camera>();
            // The lowest depth makes it render first. With an empty culling mask it only clears to
            // black, which shows in the bars.
            backgroundCam.depth = int.MinValue;
            backgroundCam.clearFlags = CameraClearFlags.SolidColor;
            backgroundCam.backgroundColor = Color.black;
            backgroundCam.cullingMask = 0;
        }
    }

    private void OnApplicationPause(bool pause)
    {
        SetScreenViaMode();
    }

    private void OnApplicationFocus(bool focus)
    {
        SetScreenViaMode();
    }

    /// <summary>
    /// Returns true when either dimension differs from the size recorded at the last
    /// SetScreenViaMode.
    /// </summary>
    private bool IsChangedScreenSize()
    {
        if (lastScreenWidth != Screen.width)
        {
            return true;
        }

        if (lastScreenHeight != Screen.height)
        {
            return true;
        }

        return false;
    }
}
