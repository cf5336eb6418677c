/*
 * Shrinks this camera's viewport to a centred 4:3 area with bars when the god object's config asks
 * for the original aspect ratio, and restores the full screen otherwise. ALDAREXSetAspect applies
 * the viewport and records the screen size and flag it used. Update compares these each frame and
 * reapplies when any of them changes.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]

public class ALDAREXResolutionCamera : MonoBehaviour
{
    int _setWidth;
    int _setHeight;
    bool _setAspectRatio;
    ud_god _godde;

    public void ALDAREXSetAspect()
    {
        _godde = GameObject.Find("god").GetComponent<ud_god>();

        if (_godde.myConfigData.useOriginalAspectRatio)
        {
            var targetaspect = 4.0f / 3.0f;
            var windowaspect = (float)Screen.width / (float)Screen.height;
            // Example: at 1920x1080 this is 1.778/1.333 = 1.333, so the else branch gives width
            // 0.75 at x 0.125. At 1280x1024 it is 0.9375, so height 0.9375 at y 0.03125.
            var scaleheight = windowaspect / targetaspect;
            var camera = GetComponent<Camera>();

            if (scaleheight < 1.0f)
            {
                Rect rect = camera.rect;

                rect.width = 1.0f;
                rect.height = scaleheight;
                rect.x = 0;
                rect.y = (1.0f - scaleheight) / 2.0f;

                camera.rect = rect;
            }
            else
            {
                var scalewidth = 1.0f / scaleheight;

                Rect rect = camera.rect;

                rect.width = scalewidth;
                rect.height = 1.0f;
                rect.x = (1.0f - scalewidth) / 2.0f;
                rect.y = 0;

                camera.rect = rect;
            }
        }
        else
        {
            var camera = GetComponent<Camera>();

            Rect rect = camera.rect;

            rect.x = 0;
            rect.y = 0;
            rect.width = 1;
            rect.height = 1;

            camera.rect = rect;
        }

        _setWidth = Screen.width;
        _setHeight = Screen.height;
        _setAspectRatio = _godde.myConfigData.useOriginalAspectRatio;
    }

    void Start()
    {
        ALDAREXSetAspect();
    }

    // Update is called once per frame
    void Update()
    {
        if(Screen.width != _setWidth || Screen.height != _setHeight || _setAspectRatio != _godde.myConfigData.useOriginalAspectRatio)
        {
            ALDAREXSetAspect();
        }
    }
}
