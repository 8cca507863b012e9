/*
 * Builds and controls the main camera: a persistent root object with a child Camera tagged
 * MainCamera, plus an optional shake component and a helper object for camera-relative placement.
 * Outside the editor, the constructor creates and configures the camera; in the editor, Enter
 * adopts Camera.main instead. Enter also deactivates other MainCamera-tagged objects and notifies
 * the attached camera components, and Leave blanks the culling mask before tearing everything
 * down. Visibility tests project points to viewport space and combine Cohen-Sutherland style
 * outcodes against the six view planes.
 */
using System;
using UnityEngine;

namespace BelraVex
{
    public class UECamera :UEComponentOperation
    {
        public UECamera()
        {
            CreateMainCamera();
        }

        public GameObject CameraMain
        {
            get { return mMainObj; }
        }

        public Camera Camera
        {
            get { return mCamera; }
            set { mCamera = value; }
        }

        /// <summary>
        /// Outside the editor this moves the root and with it the child camera, unlike Position,
        /// which sets the camera's own world position.
        /// </summary>
        public Vector3 MainPosition
        {
            get { return mMainObj.transform.position; }
            set { mMainObj.transform.position = value; }
        }

        /// <summary>
        /// Returns Vector3.zero and ignores writes while no camera is set, as in the editor before
        /// Enter finds Camera.main.
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (null == mCamera)
                    return Vector3.zero;

                return mCamera.transform.position;
            }
            set
            {
                if (null != mCamera)
                {
                    mCamera.transform.position = value;
                }
            }
        }

        /// <summary>
        /// Fov, Near and Far assume mCamera is set; in the editor it stays null until Enter finds a
        /// main camera.
        /// </summary>
        public float Fov
        {
            get { return mCamera.fieldOfView; }
            set { mCamera.fieldOfView = value; }
        }

        public float Near
        {
            get { return mCamera.nearClipPlane; }
            set { mCamera.nearClipPlane = value; }
        }

        public float Far
        {
            get{ return mCamera.farClipPlane; }
            set { mCamera.farClipPlane = value; }
        }

        /// <summary>
        /// Reads the cached transform instead of mCamera, so it returns Vector3.zero when no camera
        /// was found and after Destroy clears the cache.
        /// </summary>
        public Vector3 GetCameraPosition()
        {
            Vector3 position = Vector3.zero;
            if (null != mCameraTransform)
            {
                position = mCameraTransform.position;
            }
            return position;
        }

        public UECameraShakeComponent ShakeComp
        {
            get { return _ShakeComp; }
        }

        /// <summary>
        /// In the editor this only caches Camera.main and skips the component notifications.
        /// Otherwise FindGameObjectsWithTag returns active tagged objects, and every one whose
        /// Camera is not ours is switched off, so only this camera renders.
        /// </summary>
        public void Enter()
        {
            if (BelraVexRoot.IsEditor)
            {
                mCamera = Camera.main;
                mCameraTransform = (null != mCamera) ? mCamera.transform : null;
                return;
            }

            //获得场景中的相机
            GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
            if (cameras == null)
                return;
            for (int i = 0; i < cameras.Length; i++)
            {
                if (cameras[i].GetComponent<Camera>() != mCamera)
                {
                    cameras[i].SetActive(false);
                }
            }
            {
                UECameraComponent comp;
                for (int i = 0; i < mListComponent.Count; i++)
                {
                    // Every registered component is expected to be a UECameraComponent; the as
                    // cast yields null for any other type.
                    comp = mListComponent[i] as UECameraComponent;
                    comp.EnterScene();
                }
            }
        }

        public void Leave()
        {
            // A zero mask makes the camera render no layers before its objects are destroyed.
            mCamera.cullingMask = 0;
            OnDestroy();
        }

        /// <summary>
        /// Visible means the outcode is zero: viewport x and y within 0..1 and depth between Near
        /// and Far. With Near 0.1 and Far 5000, viewport (0.5, 0.5, 10) gives 0 and is visible,
        /// while (1.2, 0.5, 10) gives ClipRight and is not.
        /// </summary>
        public bool IsPosVisible(Vector3 pos)
        {
            int clip = AllPlane;
            clip &= ClipWorldPos(pos);
            if (clip == ClipNone)
                return true;
            return false;
        }

        /// <summary>
        /// Checks only that viewport y lies strictly between 0 and 1; x and depth are ignored.
        /// </summary>
        public bool IsPosZVisible(Vector3 pos)
        {
            Vector3 catesian = WorldToViewportPoint(pos);
            if (catesian.y > 0 && catesian.y < 1.0f)
                return true;

            return false;
        }


        /// <summary>
        /// Each corner's outcode is ANDed into clip, and the box counts as visible as soon as no
        /// plane has every corner seen so far outside it. It is reported hidden only when all eight
        /// corners share an outside plane; one corner left (0x01) and one right (0x02) give 0 and
        /// count as visible. Corners are visited by changing one coordinate at a time.
        /// </summary>
        public bool IsAABBVisible(AABB aabb)
        {
            if (UEMathUtil.IsAABBInvalide(aabb))
                return false;

            int clip = AllPlane;
            //top-left
            Vector3 target = aabb.Mins;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //top-left-far
            target.z = aabb.Maxs.z;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //right-left-far
            target.y = aabb.Maxs.y;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //right-left
            target.z = aabb.Mins.z;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //right-Max
            target.x = aabb.Maxs.x;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //right-far-Max
            target.z = aabb.Maxs.z;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //bottom-far-Max
            target.y = aabb.Mins.y;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            //bottom-Max
            target.z = aabb.Mins.z;
            clip &= ClipWorldPos(target);
            if (clip == ClipNone)
                return true;

            return false;
        }

        public Vector3 WorldToViewportPoint(Vector3 point)
        {
            return mCamera.WorldToViewportPoint(point);
        }

        /// <summary>
        /// Created on first call and kept across scene loads; Destroy removes it.
        /// </summary>
        public GameObject GetEntityRelativeObj()
        {
            if (null == mEntityRelativeObj)
            {
                mEntityRelativeObj = SyraTixObjectUtil.NewGameObject("cam_anim_relative_obj");
                UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)mEntityRelativeObj);
            }
            return mEntityRelativeObj;
        }

        /// <summary>
        /// The shake component is looked up or added once and then cached. With bshake false, it is
        /// disabled rather than removed, and time, oneside, weakvalue and loop are not used.
        /// </summary>
        public void CameraShake(uint time, Vector3 oneside, Vector3 weakvalue, bool loop = false, bool bshake = true)
        {
            if (_ShakeComp == null)
            {
                _ShakeComp = GetComponent<UECameraShakeComponent>();
                if (_ShakeComp == null)
                {
                    _ShakeComp = AddComponent<UECameraShakeComponent>();
                }
                _ShakeComp.Owner = this;
            }

            if (bshake)
            {
                UECameraShakeParam param = new UECameraShakeParam();
                param.Time = time;
                param.OneSize = oneside;
                param.WeakValue = weakvalue;
                param.Loop = loop;
                _ShakeComp.BeginShake(param);
            }
            else
            {
                _ShakeComp.Enable = false;
            }
        }
        
        /// <summary>
        /// Rotates only the camera transform, not the root object.
        /// </summary>
        public void LookAt(Vector3 pos, Vector3 up)
        {
            mCamera.transform.LookAt(pos, up);
        }

        /// <summary>
        /// Builds a bit mask of the view planes the point lies outside. x and y are tested against
        /// the 0..1 viewport bounds, and z, the distance from the camera in world units, against
        /// the near and far clip planes. Left/right and bottom/top are exclusive pairs, so at most
        /// three bits are set.
        /// </summary>
        private int ClipWorldPos(Vector3 pos)
        {
            int clip = ClipNone;
            Vector3 target = WorldToViewportPoint(pos);

            if (target.x < 0)
            {
                clip |= ClipLeft;
            }
            else if (target.x > 1.0f)
            {
                clip |= ClipRight;
            }

            if (target.y < 0)
            {
                clip |= ClipBottom;
            }
            else if (target.y > 1.0f)
            {
                clip |= ClipTop;
            }

            if (target.z < Near)
            {
                clip |= ClipNear;
            }
            else if (target.z > Far)
            {
                clip |= ClipFar;
            }

            return clip;
        }

        /// <summary>
        /// The root object is created once and persists in play mode. In the editor no camera is
        /// built, leaving mCamera null until Enter. The camera object is parented under the root so
        /// MainPosition moves it, an AudioListener is added only if missing, and the clear color is
        /// black with zero alpha.
        /// </summary>
        private void CreateMainCamera()
        {
            if (null == mMainObj)
            {
                mMainObj = SyraTixObjectUtil.NewGameObject("MainCamera");

                if (Application.isPlaying)
                {
                    UnityEngine.Object.DontDestroyOnLoad(mMainObj);
                }
            }

            if (BelraVexRoot.IsEditor)
            {
                return;
            }

            GameObject camObj = SyraTixObjectUtil.NewGameObject("camera");
            mCamera = camObj.AddComponent<Camera>();
            mCamera.tag = "MainCamera";
            mCameraTransform = mCamera.transform;
            AudioListener listen = camObj.GetComponent<AudioListener>();
            if (null == listen)
            {
                camObj.AddComponent<AudioListener>();
            }
            mCamera.depth = -1;
            camObj.transform.parent = mMainObj.transform;
            mCamera.nearClipPlane = 0.1f;
            mCamera.farClipPlane = 5000f;
            mCamera.fieldOfView = 50f;

            ResetCamLayers(); 

            mCamera.clearFlags = CameraClearFlags.SolidColor;
            Color color = Color.black;
            color.a = 0.0f;
            mCamera.backgroundColor = color;
            mCamera.allowHDR = false;

            //设置可视距离
            SetCullingDistance();
        }

        private void SetCullingDistance()
        {
            if (mCamera != null)
            {
            }
        }
        /// <summary>
        /// Starts from no layers, sets the listed bits and assigns the complement, so every other
        /// layer renders; layer 0 stays visible, while layer LayerCam (7) is hidden.
        /// </summary>
        public void ResetCamLayers()
        {
            if (mCamera != null)
            {
                int nCullingMask = 0;
                //屏蔽nguilayer，uilayer，uimaskedlayer，ui3d层
                nCullingMask |= 1 << 28;
                nCullingMask |= 1 << 16;
                nCullingMask |= 1 << 17;
                nCullingMask |= 1 << 18;
                nCullingMask |= 1 << 19;
                nCullingMask |= 1 << 20;
                nCullingMask |= 1 << 31;
                nCullingMask |= 1 << LayerCam;

                mCamera.cullingMask = ~nCullingMask;
            }
        }

        /// <summary>
        /// Unlike ResetCamLayers, this sets an inclusive mask, so only layers 26, 27 and 29 render
        /// until ResetCamLayers runs again.
        /// </summary>
        public void OnlyLookTerAndBlds()
        {
            if (mCamera != null)
            {
                int nCullingMask = 0;
                nCullingMask |= 1 << 26;
                nCullingMask |= 1 << 27;
                nCullingMask |= 1 << 29;

                mCamera.cullingMask = nCullingMask;
            }
        }
        /// <summary>
        /// Runs the base teardown first, then destroys this camera's own objects.
        /// </summary>
        internal override void OnDestroy()
        {
            base.OnDestroy();
            Destroy();
        }

        /// <summary>
        /// Destroys the root (with its child camera) and the relative object, then clears the
        /// cached shake component and transform, so ShakeComp returns null and GetCameraPosition
        /// returns Vector3.zero afterwards.
        /// </summary>
        public void Destroy()
        {
            if (null != mMainObj)
            {
                SyraTixObjectUtil.Destroy(mMainObj, false);
            }

            if (null != mEntityRelativeObj)
            {
                SyraTixObjectUtil.Destroy(mEntityRelativeObj, false);
            }

            _ShakeComp = null;
            mCameraTransform = null;
        }

        /// <summary>
        /// Only the root and the relative object are searched; GetComponent does not look at
        /// children, so an Animation on the child camera object stays.
        /// </summary>
        public void OnLeaveScene()
        {
            //删除动画组件
            if (null != mMainObj)
            {
                Animation ani = mMainObj.GetComponent<Animation>();
                if (null != ani)
                {
                    SyraTixObjectUtil.Destroy(ani, false);
                }
            }

            if (null != mEntityRelativeObj)
            {
                Animation ani = mEntityRelativeObj.GetComponent<Animation>();
                if (null != ani)
                {
                    SyraTixObjectUtil.Destroy(ani, false);
                }
            }
        }
       

        private GameObject mMainObj;

        private Camera mCamera;
        private UECameraShakeComponent _ShakeComp;
        //角色相对相机位置的相对位置
        private GameObject mEntityRelativeObj;
        private Transform mCameraTransform;
        /// <summary>
        /// Outcode bits for ClipWorldPos, one per view plane; AllPlane has every bit set, so the
        /// first AND in the visibility tests keeps the whole outcode.
        /// </summary>
        private const int ClipNone = 0x00;
        private const int ClipLeft = 0x01;
        private const int ClipRight = 0x02;
        private const int ClipTop = 0x04;
        private const int ClipBottom = 0x08;
        private const int ClipFar = 0x10;
        private const int ClipNear = 0x20;
        private const int AllPlane = 0xFF;
        /// <summary>
        /// Also excluded from the culling mask by ResetCamLayers.
        /// </summary>
        private const int LayerCam = 7;

    }
}
