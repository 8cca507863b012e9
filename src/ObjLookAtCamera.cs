/*
 * Turns this object to face the camera every frame, either fully or only around Y. The transforms
 * are cached when the component is enabled, and SetCameraTransform can swap in another camera
 * later.
 */
using UnityEngine;

public class ObjLookAtCamera : MonoBehaviour
{
    public bool isOnlyYAxis = false;
    private Transform _cameraTransform;
    private Transform _transform;
    
    // Use this for initialization
    void OnEnable ()
    {
        _transform = transform;
        if (null != Camera.main)
        {
            _cameraTransform = Camera.main.transform;
        }
        else if (null != Camera.current)
        {
            _cameraTransform = Camera.current.transform;
        }
        // When no camera is found, the component disables itself so that LateUpdate never reads a
        // null camera transform.
        if (null == _cameraTransform)
            enabled = false;
    }

    void LateUpdate()
    {
        if (isOnlyYAxis)
        {
            float xx = _transform.eulerAngles.x;
            // Adding 180 to the camera's yaw turns the object back toward the camera; for example,
            // a camera yaw of 30 gives an object yaw of 210.
            float yy = _cameraTransform.eulerAngles.y + 180.0f;
            float zz = _transform.eulerAngles.z;
            _transform.eulerAngles = new Vector3(xx, yy, zz);
            
        }
        else
        {
            float xx = -_cameraTransform.eulerAngles.x;
            float yy = _cameraTransform.eulerAngles.y + 180.0f;
            float zz = -_cameraTransform.eulerAngles.z;
            _transform.eulerAngles = new Vector3(xx, yy, zz);
        }
    }

    public void SetCameraTransform(Transform cameraTransform)
    {
        _cameraTransform = cameraTransform;
    }
}
