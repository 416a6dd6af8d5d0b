/*
 * Screen helpers for fitting a camera to a fixed design aspect ratio. Both AspectChk methods
 * compare the design ratio with the screen's and, when they differ, shrink the camera viewport on
 * one axis and centre it, leaving bars on two sides; when they match the original rect is used.
 * AspectChk2 is static and first halves the rect's height in landscape.
 */
using UnityEngine;

public class CameraAspectCalss : MonoBehaviour
{
    /// <summary>
    /// Any orientation other than the five listed throws.
    /// </summary>
    public static bool isGameLandscape()
    {
        if (Screen.orientation == ScreenOrientation.Landscape
         || Screen.orientation == ScreenOrientation.LandscapeLeft
         || Screen.orientation == ScreenOrientation.LandscapeRight)
        { return (true); }
        if (Screen.orientation == ScreenOrientation.Portrait
         || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        { return (false); }
        throw new System.Exception("Unknown ScreenOrientation.");
    }

    public void AspectChk(Camera camera, Rect orgRect, float baseWidth, float baseHeight)
    {
        //ゲーム画面
        float baseRat = baseWidth / baseHeight;
        float DisplayRatio = (float)Screen.width / Screen.height;

        if (!Mathf.Approximately(baseRat, DisplayRatio))
        {
            float resizeRat;

            Rect rect;
            // Design 16:9 (about 1.78) on a 4:3 screen (about 1.33) gives resizeRat 0.75, so the
            // view takes 75% of the height starting at y 0.125, with bars above and below.
            if (baseRat > DisplayRatio)
            {
                resizeRat = DisplayRatio / baseRat;
                rect = new Rect(0.0f, (1.0f - resizeRat) / 2.0f, 1.0f, resizeRat);
            }
            else
            {
                resizeRat = baseRat / DisplayRatio;
                rect = new Rect((1.0f - resizeRat) / 2.0f, 0.0f, resizeRat, 1.0f);
            }

            // The centring offset is used as is, while width and height are scaled by the original
            // rect's size.
            camera.rect = new Rect(rect.x, rect.y, orgRect.width * rect.width, orgRect.height * rect.height);
        }
        else
        {
            camera.rect = orgRect;
        }
    }

    public static void AspectChk2(Camera camera, Rect orgRect, float baseWidth, float baseHeight)
    {
        if (isGameLandscape())
        {
            // Landscape keeps only half the original height, with the same origin, before fitting.
            orgRect = new Rect(orgRect.x, orgRect.y, orgRect.width, orgRect.height * 0.5f);
        }

        //ゲーム画面
        float baseRat = baseWidth / baseHeight;
        float DisplayRatio = (float)Screen.width / Screen.height;

        if (!Mathf.Approximately(baseRat, DisplayRatio))
        {
            float resizeRat;

            Rect rect;
            if (baseRat > DisplayRatio)
            {
                resizeRat = DisplayRatio / baseRat;
                rect = new Rect(0.0f, (1.0f - resizeRat) / 2.0f, 1.0f, resizeRat);
            }
            else
            {
                resizeRat = baseRat / DisplayRatio;
                rect = new Rect((1.0f - resizeRat) / 2.0f, 0.0f, resizeRat, 1.0f);
            }

            camera.rect = new Rect(rect.x, rect.y, orgRect.width * rect.width, orgRect.height * rect.height);
        }
        else
        {
            camera.rect = orgRect;
        }
    }
}
