using UnityEngine;

/// <summary>
/// Keeps the 3D head UI under it at _scale, turned toward the main camera.
/// </summary>
public class UI3DController : MonoBehaviour
{
    public float _scale = 1f;

    public void LateUpdate()
    {
        transform.localScale = new Vector3(_scale, _scale, _scale);
        Camera cam = Camera.main;
        if (cam != null)
        {
            transform.rotation = cam.transform.rotation;
        }
    }
}
