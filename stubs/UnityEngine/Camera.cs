// Stands in for the Unity engine: UnityEngine.Camera (projection maths; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        Matrix4x4? mProjection;
        float mAspect = -1f;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; } = true;
        public bool hdr { get { return allowHDR; } set { allowHDR = value; } }
        public bool useOcclusionCulling { get; set; } = true;
        public DepthTextureMode depthTextureMode { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // The camera being rendered: none, nothing renders here.
        public static Camera current { get { return null; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                {
                    if (((Camera)o).enabled) list.Add((Camera)o);
                }
                return list.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                Rect r = rect;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        public float aspect
        {
            get
            {
                if (mAspect > 0f) return mAspect;
                Rect p = pixelRect;
                return p.height > 0f ? p.width / p.height : 1f;
            }
            set { mAspect = value; }
        }

        public void ResetAspect() { mAspect = -1f; }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (mProjection.HasValue) return mProjection.Value;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set { mProjection = value; }
        }

        public void ResetProjectionMatrix() { mProjection = null; }

        // Camera space looks down -z, as in Unity.
        public Matrix4x4 worldToCameraMatrix
        {
            // Always derived from the transform and read-only here. Unity also has a setter that
            // accepts a custom matrix.
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }

        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(cam.x, cam.y, cam.z, 1f);
            float w = clip.w == 0f ? 1f : clip.w;
            return new Vector3(clip.x / w * 0.5f + 0.5f, clip.y / w * 0.5f + 0.5f, -cam.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Matrix4x4 proj = projectionMatrix;
            Vector4 c = proj * new Vector4(0f, 0f, -position.z, 1f);
            float ndcZ = c.w == 0f ? 0f : c.z / c.w;
            Vector4 p = proj.inverse * new Vector4(position.x * 2f - 1f, position.y * 2f - 1f, ndcZ, 1f);
            Vector3 cam = p.w == 0f ? (Vector3)p : new Vector3(p.x / p.w, p.y / p.w, p.z / p.w);
            return cameraToWorldMatrix.MultiplyPoint3x4(cam);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            return ViewportPointToRay(v);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }

        // Nothing is drawn by the stand-in: rendering a camera changes nothing.
        public void Render() { }

        public Shader replacementShader { get; private set; }
        public string replacementTag { get; private set; }

        public void SetReplacementShader(Shader shader, string replacementTag)
        {
            replacementShader = shader;
            this.replacementTag = replacementTag;
        }

        public void ResetReplacementShader()
        {
            replacementShader = null;
            replacementTag = null;
        }
    }
}
