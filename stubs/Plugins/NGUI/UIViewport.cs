// Replaces NGUI's UIViewport: fits a camera's view rectangle to the screen area between two UI corner objects.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    private Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }

    void LateUpdate()
    {
        if (topLeft == null || bottomRight == null || sourceCamera == null || mCam == null)
        {
            return;
        }
        // This stub never switches the camera off; NGUI's UIViewport disables it while the
        // top-left object is inactive.
        Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
        Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
        Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
        float size = fullSize * rect.height;
        if (rect != mCam.rect)
        {
            mCam.rect = rect;
        }
        if (mCam.orthographicSize != size)
        {
            mCam.orthographicSize = size;
        }
    }
}
