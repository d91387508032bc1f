/*
 * Each LateUpdate, fits this camera's viewport to the screen rectangle spanned by two world points
 * as seen by a source camera. The camera is hidden while the top-left marker is inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft, bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

                // The rect's bottom edge is br.y. On a 1000x800 screen, tl (100,600) and br
                // (500,200) give (0.1, 0.25, 0.4, 0.5), and size becomes fullSize times 0.5.
                Rect rect = new Rect(
                    tl.x / Screen.width,
                    (br.y) / Screen.height,
                    (br.x - tl.x) / Screen.width,
                    (tl.y - br.y) / Screen.height);

                float size = fullSize * rect.height;

                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else mCam.enabled = false;
        }
    }
}
