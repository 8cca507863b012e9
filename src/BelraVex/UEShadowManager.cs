/*
 * Keeps a single shared shadow manager that draws shadows for registered actor entities in one of
 * three quality levels. Callers register casters with AddShadowCaster; each Tick drops casters
 * that are gone, hidden or farther than 20 units from the camera. In the real-time levels, Tick
 * moves casters to layer 10 and fits an orthographic shadow camera around the near part of the
 * main view. It renders them into a single-channel texture, then restores their layers. A combined
 * mesh of nearby shadow receivers is rebuilt as the region moves and drawn with the projector
 * material. Pooled shadow planes follow their casters every Tick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEShadowManager
    {
        private static UEShadowManager instance;

        /// <summary>
        /// Order matters: SetShadowLv and Tick test shadowLvl &gt;= HOST_REALTIME_OTHER_CIRCLE, so
        /// every level but CIRCLE_ALL uses the shadow camera and texture. Tick also casts a raw int
        /// to this enum, so 0, 1 and 2 are the values callers pass.
        /// </summary>
        public enum ShadowLv
        {
            CIRCLE_ALL = 0,
            HOST_REALTIME_OTHER_CIRCLE,
            REALTIME_ALL,
        };
        /// <summary>
        /// Links one registered caster to its optional pooled plane and remembers the layer it had
        /// before Tick moved it to the shadow layer.
        /// </summary>
        public class ShadowData
        {
            public UEActorEntity _shadowCaster;
            public ShadowPlaneData _shadowPlaneObj;
            /// <summary>
            /// -1 means the caster's layer has not been changed; any value of 0 or more is the
            /// layer to restore.
            /// </summary>
            public int lastLayer = -1;
            public ShadowData()
            {
            }
            /// <summary>
            /// Releases the plane by clearing its caster, which makes IsFree true so
            /// TickShadowPlanePool hides or recycles it. It restores the caster's saved layer if
            /// one is pending, then drops the caster reference.
            /// </summary>
            public void OnDestroy()
            {
                if (_shadowPlaneObj != null)
                {
                    _shadowPlaneObj.shadowCaster = null;
                    _shadowPlaneObj = null;
                }
                if (lastLayer >= 0)
                {
                    if (_shadowCaster != null)
                    {
                        if (_shadowCaster != null)
                        {
                            _shadowCaster.Layer = lastLayer;
                            lastLayer = -1;
                        }
                    }
                }
                _shadowCaster = null;
            }
        };

        /// <summary>
        /// A pooled shadow plane object and the caster it currently follows; a null caster marks
        /// the plane as available for reuse.
        /// </summary>
        public class ShadowPlaneData
        {
            public GameObject plane;
            public UEActorEntity shadowCaster;

            public ShadowPlaneData()
            {
            }

            public void Destroy()
            {
                if (this.plane != null)
                {
                    UEMonoTools.Destroy(this.plane, false);
                    this.plane = null;
                }

                this.shadowCaster = null;
            }

            /// <summary>
            /// A plane counts as free only if its object still exists and no caster owns it;
            /// entries with a destroyed plane are never handed out again.
            /// </summary>
            public bool IsFree()
            {
                return this.plane != null && this.shadowCaster == null;
            }

            public void SetPlaneScale(float scale)
            {
                plane.transform.localScale = Vector3.one * scale;
            }

            /// <summary>
            /// Compares against activeInHierarchy and calls SetActive only when that differs, so
            /// repeated calls with the same value do nothing while the plane is active in the
            /// hierarchy.
            /// </summary>
            public void SetVisible(bool visible)
            {
                if(this.plane != null)
                {
                    if (this.plane.activeInHierarchy != visible)
                        this.plane.SetActive(visible);
                }
            }

            public void SetPos(Vector3 pos)
            {
                if(this.plane != null)
                {
                    this.plane.transform.position = pos;
                }
            }
        }

        /// <summary>
        /// Squared distance limit checked against SqrDistToCamera in Tick: 400 means casters
        /// farther than 20 units from the camera are dropped.
        /// </summary>
        public const float SHOW_SHADOW_RADIUS_SQR = 400f;

        /// <summary>
        /// Scales and offsets each of x, y and z by 0.5, mapping the range -1..1 to 0..1. For
        /// example, x = -1 gives 0.5 * -1 + 0.5 = 0, and x = 1 gives 1.
        /// </summary>
        public Matrix4x4 BiasMatrix; 

        private GameObject _shadowPrefab;
        private Transform _shadowRoot;
        private ShadowLv shadowLvl;
        private Camera _shadowCam;
        private Camera _shadowCam2;
        private RenderTexture _shadowRt;
        private bool _shadowEnable = false;
        private Mesh receiverMesh;
        private MeshFilter shadowMeshFilter;
        private MeshRenderer shadowMeshRenderer;
        private GameObject shadowMeshObj;
        /// <summary>
        /// Registered casters for the current level; Tick removes entries whose caster is gone,
        /// hidden or out of range, so they must be added again later.
        /// </summary>
        public List<ShadowData> _shadowData = new List<ShadowData>();
        private Quaternion sunDir;

        private List<Material> shadowReceiverMaterials;

        /// <summary>
        /// Every plane ever created, both in use and free; TickShadowPlanePool trims the free ones.
        /// </summary>
        public List<ShadowPlaneData> _shadowPlanePool = new List<ShadowPlaneData>();

        /// <summary>
        /// Upper bound on free planes kept hidden in the pool; free planes past this count are
        /// destroyed by TickShadowPlanePool.
        /// </summary>
        private int shadowPlanePoolMaxCount = 30;

        /// <summary>
        /// Shadow texture edge in pixels: 512 for HOST_REALTIME_OTHER_CIRCLE, 2048 for the other
        /// levels that build the camera.
        /// </summary>
        private int realTimeTexSize_low = 512;
        private int realTimeTexSize_high = 2048;

        private Material _projectorMaterial = null;
        private Shader shadowRenderShader;
        private Shader shadowSecondRenderShader;

        /// <summary>
        /// Starts at REALTIME_ALL and loads both replacement shaders and the receiver material. It
        /// starts the asynchronous shadow plane prefab load, so planes cannot be created until that
        /// load completes.
        /// </summary>
        public UEShadowManager()
        {
            shadowLvl = ShadowLv.REALTIME_ALL;
            shadowRenderShader = UEMacroConf.GetShader("shader&Shadow&ShadowRender");
            shadowSecondRenderShader = UEMacroConf.GetShader("shader&Shadow&ShadowRenderSecond");

            _projectorMaterial = new Material(UEMacroConf.GetShader("shader&Shadow&ShaderForShadowReceiver"));

            LoadShadowPlaneRes("Effect&Program&Prefabs&Shadow");

            BiasMatrix = new Matrix4x4();
            BiasMatrix.SetRow(0, new Vector4(0.5f, 0, 0, 0.5f));
            BiasMatrix.SetRow(1, new Vector4(0, 0.5f, 0, 0.5f));
            BiasMatrix.SetRow(2, new Vector4(0, 0, 0.5f, 0.5f));
            BiasMatrix.SetRow(3, new Vector4(0, 0, 0, 1f));
        }

        /// <summary>
        /// Creates the manager lazily on first call; later calls return the same object.
        /// </summary>
        public static UEShadowManager GetInstance()
        {
            if (instance == null)
                instance = new UEShadowManager();

            return instance;
        }

        public ShadowLv GetShadowLv()
        {
            return shadowLvl;
        }

        /// <summary>
        /// Recreates the material if OnLeaveScene destroyed it, so SetShadowReceiverObjMaterial can
        /// still get a material after a scene change.
        /// </summary>
        public Material ProjectorMaterial
        {
            get
            {
                if(_projectorMaterial == null)
                {
                    shadowRenderShader = UEMacroConf.GetShader("shader&Shadow&ShadowRender");
                    _projectorMaterial = new Material(UEMacroConf.GetShader("shader&Shadow&ShaderForShadowReceiver"));
                }

                return _projectorMaterial;
            }
        }

        /// <summary>
        /// Takes the field by ref so the caller's reference is also set to null once the texture is
        /// destroyed.
        /// </summary>
        public void DestroyShadowRt(ref RenderTexture shadowRt)
        {
            if (shadowRt != null)
            {
                shadowRt.DiscardContents();
                UnityEngine.Object.Destroy(shadowRt);
                shadowRt = null;
            }
        }

        /// <summary>
        /// Makes sure the render texture matches the current level's size and that a camera exists
        /// and points along sunDir. The camera is created only once and then reused; the texture is
        /// replaced when its size is wrong.
        /// </summary>
        private void CreateShadowCamAndRt(ref RenderTexture shadowRt, ref Camera shadowCam, bool isBase)
        {
            int texSize = shadowLvl == ShadowLv.HOST_REALTIME_OTHER_CIRCLE ? realTimeTexSize_low : realTimeTexSize_high;
            if (shadowRt != null)
            {
                // Switching between HOST_REALTIME_OTHER_CIRCLE and REALTIME_ALL changes the size
                // from 512 to 2048 or back, so the old texture is destroyed and rebuilt below.
                if (shadowRt.width != texSize)
                {
                    UnityEngine.Object.Destroy(shadowRt);
                    shadowRt = null;
                }
            }

            if (shadowRt == null)
            {
                // A single 8-bit channel is enough for the shadow mask; devices without R8 render
                // textures fall back to the default format.
                const RenderTextureFormat desireFormat = RenderTextureFormat.R8;
                RenderTextureFormat format = desireFormat;
                if (!SystemInfo.SupportsRenderTextureFormat(desireFormat))
                {
                    format = RenderTextureFormat.Default;
                }
                shadowRt = new RenderTexture(texSize, texSize, 0, format);
                shadowRt.useMipMap = false;
                shadowRt.name = "ShadowRt";
            }

            if (shadowCam == null)
            {
                GameObject go = UEMonoTools.NewGameObject();
                go.name = "ShadowCam";
                shadowCam = go.AddComponent<Camera>();
                // Disabled so Unity never renders it on its own; Tick calls Render explicitly
                // after placing the camera and moving casters to layer 10.
                shadowCam.enabled = false;
                shadowCam.orthographic = true;
                // The base camera clears to the white background before drawing; a non-base camera
                // keeps what is already in the texture.
                shadowCam.clearFlags = isBase ? CameraClearFlags.SolidColor : CameraClearFlags.Nothing;
                shadowCam.backgroundColor = Color.white;

                // Sees only layer 10, the layer Tick moves casters to with SetRenderLayer, so only
                // casters are drawn into the shadow texture.
                shadowCam.cullingMask = 1 << 10;
                shadowCam.nearClipPlane = -25;
                shadowCam.farClipPlane = 25f;
                shadowCam.aspect = 1f;
                shadowCam.depthTextureMode = DepthTextureMode.None;
                shadowCam.allowMSAA = false;
                shadowCam.allowHDR = false;
                shadowCam.useOcclusionCulling = false;
                // Every object the camera sees is drawn with the shadow shader instead of its own
                // material.
                shadowCam.SetReplacementShader(isBase ? shadowRenderShader : shadowSecondRenderShader, string.Empty);

                ShadowBlurCamera shadowBlur = go.AddComponent<ShadowBlurCamera>();
                shadowBlur._shadowManager = this;
                shadowBlur.isBase = isBase;
                UnityEngine.Object.DontDestroyOnLoad(go);
            }

            if (shadowCam != null)
            {
                // Applied on every call, so a new sunDir from OnEnterScene reaches an existing
                // camera when SetShadowLv runs.
                shadowCam.transform.rotation = sunDir;
            }

            if(shadowRt != null && shadowCam != null)
            {	
                // Reassigned even for an existing camera, because the texture may have just been
                // recreated at a new size.
                shadowCam.targetTexture = shadowRt;
            }
        }

        /// <summary>
        /// Changes the level and rebuilds the resources it needs. The root transform for shadow
        /// planes is created here on first use, so planes made before any call to this method have
        /// no parent.
        /// </summary>
        public void SetShadowLv(ShadowLv lv)
        {
            shadowLvl = lv;
            // Clears every registered caster and the receiver mesh, so casters must be registered
            // again after any level change.
            ResetData();

            if(_shadowRoot == null)
            {
				GameObject shadowRootObj = UEMonoTools.NewGameObject ();
				shadowRootObj.name = "ShadowRoot";
                _shadowRoot = shadowRootObj.transform;
                _shadowRoot.position = Vector3.zero;
                _shadowRoot.rotation = Quaternion.identity;
                _shadowRoot.localScale = Vector3.one;
				UnityEngine.Object.DontDestroyOnLoad (shadowRootObj);
            }

            // True for HOST_REALTIME_OTHER_CIRCLE and REALTIME_ALL.
            if (shadowLvl >= ShadowLv.HOST_REALTIME_OTHER_CIRCLE)
            {
                CreateShadowCamAndRt(ref _shadowRt, ref _shadowCam, true);

                if (shadowMeshFilter == null || shadowMeshRenderer == null)
                {
                    shadowMeshObj = UEMonoTools.NewGameObject();
                    shadowMeshObj.name = "ShadowMesh";
                    shadowMeshFilter = shadowMeshObj.AddComponent<MeshFilter>();
                    shadowMeshRenderer = shadowMeshObj.AddComponent<MeshRenderer>();
                    // Created inactive; SetShadowReceiverObjMaterial gives it the projector
                    // material and turns it on.
                    shadowMeshObj.SetActive(false);
					UnityEngine.Object.DontDestroyOnLoad (shadowMeshObj);
                }

                if (shadowMeshRenderer != null)
                {
                    // Moves the receiver mesh 0.01 units against the shadow camera's forward
                    // direction. The combined mesh reuses the receivers' own world transforms, so
                    // without this shift it would sit exactly on the original surfaces.
                    shadowMeshRenderer.transform.position = -Vector3.Normalize(_shadowCam.transform.forward) * 0.01f;
                }
            }
            else
            {
                // In CIRCLE_ALL the texture is released and the receiver mesh emptied; the camera
                // object is kept for later use.
                DestroyShadowRt(ref _shadowRt);

                if (receiverMesh != null)
                {
                    receiverMesh.Clear();
                }
            }	
        }

        /// <summary>
        /// Requests the prefab only if it is not loaded yet; the result arrives later through
        /// OnLoadShadowPlaneRes.
        /// </summary>
        public void LoadShadowPlaneRes(string respath)
        {
            if (null == _shadowPrefab)
            {
                BelraVexRoot.ResMgr.GetAsset(respath, OnLoadShadowPlaneRes, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
            }
        }

        /// <summary>
        /// Keeps the asset only if it is a GameObject; until then GetFreeShadowPlane returns null
        /// when the pool has no free plane.
        /// </summary>
        private void OnLoadShadowPlaneRes(string resName, object res)
        {
            if (res != null)
            {
                _shadowPrefab = res as GameObject;
            }
        }

        /// <summary>
        /// Turning shadows off drops all registered casters and clears the receiver mesh; turning
        /// them on keeps nothing from before.
        /// </summary>
        public void SetShadowEnable(bool enable)
        {
            _shadowEnable = enable;
            if (!_shadowEnable)
            {
                ResetData();
            }
        }

        /// <summary>
        /// Builds the light direction from X and Y Euler angles. It then re-applies the current
        /// level so the camera and texture are rebuilt and pointed along that direction; this also
        /// clears all registered casters.
        /// </summary>
        public void OnEnterScene(float shadowRotationX, float shadowRotationY, bool enableShadow)
        {
            Quaternion quaternion = new Quaternion();
            quaternion.eulerAngles = new Vector3(shadowRotationX, shadowRotationY, 0);
            sunDir = quaternion;
            _shadowEnable = enableShadow;
            SetShadowLv(shadowLvl);
        }

        /// <summary>
        /// Runs every Tick. It moves planes that have an owner to their caster's position plus a
        /// small upward offset, hides free planes, and destroys free planes beyond the limit.
        /// </summary>
        private void TickShadowPlanePool()
        {
            int freeCount = 0;
            // Walks backward so RemoveAt does not shift entries that have not been visited yet.
            for (int i = this._shadowPlanePool.Count - 1; i >= 0; i--)
            {
                if (this._shadowPlanePool[i] == null)
                {
                    UELogMan.LogError("_shadowPlanePool has null cell ? i = " + i, LoggerFile.LF_DEFAULT);
                    this._shadowPlanePool.RemoveAt(i);
                    continue;
                }
                else if (this._shadowPlanePool[i].plane == null)
                {
                    // Entries whose plane object was destroyed are logged but left in the pool;
                    // IsFree never reports them as free.
                    UELogMan.LogError("_shadowPlanePool has null plane ? i = " + i, LoggerFile.LF_DEFAULT);
                }
                else if (this._shadowPlanePool[i].shadowCaster != null)
                {
                    // Lifts the plane 0.02 units above the caster's position.
                    this._shadowPlanePool[i].SetPos(this._shadowPlanePool[i].shadowCaster.Position + offset);
                }
                else
                {
                    // Planes are counted from the end of the list: the first 30 free ones found
                    // are kept and hidden. With freeCount already 30, the next free plane is
                    // destroyed and removed.
                    if (freeCount + 1 > shadowPlanePoolMaxCount)
                    {
                        // Destroy
                        this._shadowPlanePool[i].Destroy();
                        this._shadowPlanePool.RemoveAt(i);
                    }
                    else
                    {
                        ++freeCount;
                        this._shadowPlanePool[i].SetVisible(false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first free pooled plane, made visible. Otherwise it instantiates a new plane
        /// from the prefab under the shadow root, or returns null if the prefab has not loaded. The
        /// returned plane has no caster yet, so it stays free until the caller sets one.
        /// </summary>
        private ShadowPlaneData GetFreeShadowPlane()
        {
            for (int i = 0; i < this._shadowPlanePool.Count; i++)
            {
                if (this._shadowPlanePool[i] != null && this._shadowPlanePool[i].IsFree())
                {
                    this._shadowPlanePool[i].SetVisible(true);
                    return this._shadowPlanePool[i];
                }
            }

            // A new plane is added to the pool right away, so TickShadowPlanePool will also manage
            // it.
            if (this._shadowPrefab != null)
            {
                ShadowPlaneData data = new ShadowPlaneData();
                data.plane = UEMonoTools.Instantiate(_shadowPrefab) as GameObject;
                data.plane.transform.parent = _shadowRoot;
                data.plane.name = "shadowPlane";
                this._shadowPlanePool.Add(data);
                return data;
            }

            return null;
        }

        private void HandleCircle_all(ShadowData curShadowData)
        {
        }

        /// <summary>
        /// Per-frame update. pos is the center of the shadow receiver region, and shadowLevel is
        /// the requested level as an int. A different level calls SetShadowLv, which clears every
        /// registered caster.
        /// </summary>
        public void Tick(Vector3 pos, int shadowLevel)
        {
            shadowRegionPos = pos;

            if (_shadowEnable)
            {
                if (shadowLevel != (int)shadowLvl)
                    SetShadowLv((ShadowLv)shadowLevel);
            }

            if (_shadowEnable)
            {
                deleteData.Clear();
                if (shadowLvl >= ShadowLv.HOST_REALTIME_OTHER_CIRCLE)
                {
                    if (_shadowCam != null)
                    {
                        UEScene scene = BelraVexRoot.Scene;
                        _shadowCam.transform.rotation = sunDir;
                    }
                }
                
                // Default distance used for the shadow camera's far range. Only REALTIME_ALL
                // replaces it, with the distance from the camera to the type-1 entity.
                float hostShadowDist = 10f;

                for (int i = 0; i < _shadowData.Count; ++i)
                {
                    ShadowData curShadowData = _shadowData[i];

                    // Stale entries are gathered in deleteData and removed after the loop, so
                    // _shadowData is not changed while it is being iterated.
                    if (curShadowData == null || curShadowData._shadowCaster == null)
                    {
                        deleteData.Add(curShadowData);
                        continue;
                    }
                    UEActorEntity entity = this._shadowData[i]._shadowCaster;
                    // SHOW_SHADOW_RADIUS_SQR is squared, so the test compares squared distances:
                    // an entity 25 units away has 625 > 400 and is dropped from the list.
                    if (entity == null || entity.GameObject == null || entity.Visible == false || entity.SqrDistToCamera > SHOW_SHADOW_RADIUS_SQR)
                    {
                        deleteData.Add(curShadowData);
                        continue;
                    }

                    switch (shadowLvl)
                    {
                        case ShadowLv.CIRCLE_ALL:
                            {
                                HandleCircle_all(curShadowData);
                                break;
                            }
                        case ShadowLv.HOST_REALTIME_OTHER_CIRCLE:
                            {
                                // In this level only entities of type 1 go to the shadow layer and
                                // get real-time shadows; other entities go to HandleCircle_all.
                                if (entity.EntityType == 1)
                                {
                                    if (_shadowCam == null || _shadowRt == null)
                                    {
                                        curShadowData.lastLayer = -1;
                                        break;
                                    }

                                    curShadowData.lastLayer = entity.Layer;
                                    // Layer 10 is the only layer the shadow camera renders; the
                                    // saved layer is put back after the render below or in
                                    // ShadowData.OnDestroy.
                                    entity.SetRenderLayer(10, "Wing");
                                }
                                else
                                {
                                    HandleCircle_all(curShadowData);
                                }
                                break;
                            }
                        case ShadowLv.REALTIME_ALL:
                            {
                                if (_shadowCam == null || _shadowRt == null)
                                {
                                    curShadowData.lastLayer = -1;
                                    break;
                                }

                                if (entity.EntityType == 1)
                                {
                                    // For example, SqrDistToCamera 64 gives hostShadowDist 8,
                                    // which later sets the far range to 12.
                                    hostShadowDist = Mathf.Sqrt(entity.SqrDistToCamera);
                                }

                                curShadowData.lastLayer = entity.Layer;
                                entity.SetRenderLayer(10, "Wing");
                                break;
                            }
                    }
                }

                // Removing first and then calling OnDestroy restores each dropped caster's layer
                // if it was moved this frame.
                for (int i = 0; i < deleteData.Count; i++)
                {
                    _shadowData.Remove(deleteData[i]);
                    deleteData[i].OnDestroy();
                }

                // With no casters left, one render with no casters registered redraws the base
                // camera's white clear color, so earlier caster shapes do not stay in the texture.
                if (_shadowData.Count == 0)
                {
                    if (_shadowCam != null && _shadowRt != null)
                    {
                        _shadowCam.Render();
                    }
                }

                if (shadowLvl != ShadowLv.CIRCLE_ALL && _shadowData.Count > 0)
                {
                    // Uses the horizontal distance from where the receiver mesh was last built. A
                    // region position of exactly zero gives 0, so the mesh is not rebuilt because
                    // of movement.
                    float dist = shadowRegionPos != Vector3.zero ? UEMathUtil.MagnitudeH(this.shadowRegionPos - this.lastCreateMeshPos) : 0.0f;

                    // Rebuilds if there is no mesh, the region moved more than 10 units, the last
                    // build produced no vertices, or the receiver set changed.
                    if (receiverMesh == null || dist > createMeshDistance || receiverMesh.vertexCount == 0 || UEShadowReceiverMan.isShadowReceiverChanged)
                    {
                        CreateMeshForShadow();
                    }

                    Camera cam = BelraVexRoot.UECamera.Camera;
                    float tanHalfVFOV = Mathf.Tan(Mathf.Deg2Rad * (cam.fieldOfView * 0.5f));
                    float tanHalfHFOV = tanHalfVFOV * cam.aspect;
                    Matrix4x4 mainCameraToWorld = cam.transform.localToWorldMatrix;
                    // Far range: hostShadowDist above 7 gives 4 + hostShadowDist, otherwise 10.
                    // The default 10 therefore gives 14, a host 12 units away gives 16, and a host
                    // 5 units away gives 10.
                    CalculateBoxBoundShadowCamera(0.1f, hostShadowDist > 7f ? 4f + hostShadowDist : 10f, tanHalfVFOV, tanHalfHFOV, mainCameraToWorld, _shadowCam, true);
                    _shadowCam.SetReplacementShader(shadowRenderShader, string.Empty);
                    _shadowCam.Render();

                    // Puts back the layers saved above now that the shadow texture is drawn, so
                    // casters render normally in the main view.
                    if (shadowLvl == ShadowLv.REALTIME_ALL || shadowLvl == ShadowLv.HOST_REALTIME_OTHER_CIRCLE)
                    {
                        for (int i = 0; i < _shadowData.Count; ++i)
                        {
                            ShadowData curShadowData = this._shadowData[i];
                            if (curShadowData.lastLayer >= 0 && curShadowData._shadowCaster != null && curShadowData._shadowCaster != null)
                            {
                                curShadowData._shadowCaster.SetRenderLayer(curShadowData.lastLayer, "Wing");
                                curShadowData.lastLayer = -1;
                            }
                        }
                    }
                }
            }

            this.TickShadowPlanePool();
        }

        /// <summary>
        /// Fits the shadow camera to a sphere around the main view between distances near and far.
        /// It takes the center ray and the bottom-left edge ray of the view and finds the point on
        /// the center ray lined up with the middle of that edge segment. The radius is the distance
        /// from that point to the near corner.
        /// </summary>
        private void CalculateCircleBoundShadowCamera(float near, float far, Camera shadowCam)
        {
            Camera mainCam = BelraVexRoot.UECamera.Camera;
            Vector3 nearTarget = mainCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, near));
            Vector3 farTarget = mainCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, far));
            var nearTangent = mainCam.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, near));
            var farTangent = mainCam.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, far));
            var camDir = (farTarget - nearTarget).normalized;
            var camTangentDir = (farTangent - nearTangent).normalized;
            var nearCenter = (nearTangent + farTangent) * 0.5f;
            // Solves Dot(nearTarget + camDir * t, camTangentDir) = Dot(nearCenter, camTangentDir)
            // for t. That gives the point on the view axis that has the same position along the
            // edge direction as the edge's midpoint.
            var t = (Vector3.Dot(nearCenter, camTangentDir) - Vector3.Dot(nearTarget, camTangentDir)) / Vector3.Dot(camDir, camTangentDir);
            var targetCenter = nearTarget + camDir * t;
            var r = (nearTangent - targetCenter).magnitude;
            shadowCam.transform.position = targetCenter;
            shadowCam.orthographicSize = r;
            shadowCam.nearClipPlane = -r - 5;
			shadowCam.farClipPlane = r;
        }

        /// <summary>
        /// Places the orthographic shadow camera so its box holds the main camera's view between
        /// near and far. Only the shadow camera's current rotation decides the box axes, and its
        /// position, size and clip planes are overwritten.
        /// </summary>
        private void CalculateBoxBoundShadowCamera(float near, float far, float tanHalfVFOV, float tanHalfHFOV, Matrix4x4 mainCameraToWorld, Camera shadowCam, bool second)
        {
            float nearHalfX = near * tanHalfHFOV;
            float farHalfX = far * tanHalfHFOV;
            float nearHalfY = near * tanHalfVFOV;
            float farHalfY = far * tanHalfVFOV;

            // 主相机的viewport转换到本地影子相机空间
            //过滤主相机local z，影子相机的世界坐标矩阵，变换到影子相机视空间
            Matrix4x4 worldToCam = shadowCam.transform.worldToLocalMatrix;
            // Maps points from main camera local space, where the view looks down +z, straight
            // into the shadow camera's local space.
            Matrix4x4 mianCamToShadowCam = worldToCam * mainCameraToWorld;

            // min starts at 10000 and max at 0.01 on each axis, so every component of max ends up
            // at least 0.01.
            Vector3 min = Vector3.one * 10000.0f;
            Vector3 max = Vector3.one * 0.01f;

            for (int n = 0; n < 2; ++n)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // Bit 0 of i picks the x sign and bit 1 the y sign: i = 0, 1, 2, 3 give (-,-),
                    // (+,-), (-,+), (+,+). n = 0 uses the near plane and n = 1 the far plane,
                    // eight corners in all.
                    int isXPositive = (i & 0x1) > 0 ? 1 : -1;
                    int isYPositive = (i & 0x2) > 0 ? 1 : -1;
                    float halfVw = n > 0 ? farHalfX : nearHalfX;
                    float halfVh = n > 0 ? farHalfY : nearHalfY;
                    Vector3 pos = new Vector3(halfVw * isXPositive, halfVh * isYPositive, n > 0 ? far : near);
                    Vector3 ivs = mianCamToShadowCam.MultiplyPoint3x4(pos);
                    max = Vector3.Max(max, ivs);
                    min = Vector3.Min(min, ivs);
                }
            }

            // The box center is converted back to world space to become the camera position; the
            // clip planes are then measured from that center.
            Vector3 center = (min + max) * 0.5f;
            Vector3 viewScope = max - min;
            shadowCam.transform.position = shadowCam.transform.localToWorldMatrix.MultiplyPoint3x4(center);
            shadowCam.orthographicSize = Mathf.Max(viewScope.x, viewScope.y) * 0.5f;
            // The depth range is widened by 4 toward the light and 3 away from it. For example, a
            // box 20 x 12 x 30 gives orthographicSize 10, near -19 and far 18.
            shadowCam.nearClipPlane = -viewScope.z * 0.5f - 4;
            shadowCam.farClipPlane = viewScope.z * 0.5f + 3;
        }

        public RenderTexture GetShadowRT()
        {
            return _shadowRt;
        }

        /// <summary>
        /// Ignores a caster that is already registered, so an entity has at most one ShadowData.
        /// </summary>
        public void AddShadowCaster(UEActorEntity caster)
        {
            for(int i=0;i<_shadowData.Count;++i)
            {
                if(_shadowData[i]._shadowCaster == caster)
                    return;
            }

            ShadowData d = new ShadowData();
            d._shadowCaster = caster;
            _shadowData.Add(d);
        }

        /// <summary>
        /// Only releases the entry's plane and caster. The entry stays in _shadowData with a null
        /// caster until the next Tick, while shadows are enabled, puts it in deleteData and removes
        /// it.
        /// </summary>
        public void RemoveShadowCaster(UEActorEntity caster)
        {
            for(int i=0;i<_shadowData.Count;++i)
            {
                if(_shadowData[i]._shadowCaster == caster)
                {
                    _shadowData[i].OnDestroy();
                    return;
                }
            }
        }

        /// <summary>
        /// OnDestroy runs on each entry before the list is cleared, so moved casters get their
        /// layers back and planes are freed.
        /// </summary>
        void ResetData()
        {
            for (int i = 0; i < _shadowData.Count; ++i)
            {
                _shadowData[i].OnDestroy();
            }
            _shadowData.Clear();

            if(receiverMesh != null)
            {
                receiverMesh.Clear();
            }
        }

        /// <summary>
        /// Destroys the receiver material and clears all casters. The next ProjectorMaterial access
        /// builds a fresh material.
        /// </summary>
        public void OnLeaveScene()
        {
            SyraTixObjectUtil.Destroy(ProjectorMaterial, false);
            _projectorMaterial = null;
            ResetData();
            _shadowEnable = false;
        }

        /// <summary>
        /// Size of the box, centered on shadowRegionPos, that is used to collect shadow receivers:
        /// 40 units wide and deep, 5 units high.
        /// </summary>
        private Vector3 shadowRegionSize = new Vector3(40, 5, 40);

        private Vector3 shadowRegionPos = Vector3.zero;

        /// <summary>
        /// Merges the meshes of receivers inside the region box into one mesh in world space, shown
        /// by the shadow mesh object. It returns false only when shadows are disabled.
        /// </summary>
        private bool CreateMeshForShadow()
        {
            // 计算区域创建的投射器集合
            if (!_shadowEnable)
                return false;

            mCombineInstances.Clear();
            // Each call builds a new Bounds from the position last passed to Tick.
            List<UEShadowReceiver> shadowReceiverList = UEShadowReceiverMan.GetShadowReceiverMesh(new Bounds(this.shadowRegionPos, shadowRegionSize));
            if(shadowReceiverList != null && _shadowCam != null)
            {
                Quaternion quaternion = new Quaternion();
                quaternion.eulerAngles = new Vector3(-90, 0, 0);
                Matrix4x4 rotMat = new Matrix4x4();
                rotMat.SetTRS(new Vector3(0, 0, 0), quaternion, new Vector3(1f, 1f, 1f));

                for (int i = 0; i < shadowReceiverList.Count; ++i)
                {
                    UEShadowReceiver shadowReceiver = shadowReceiverList[i];
                    CombineInstance ci = new CombineInstance();
                    Mesh sharedMesh = shadowReceiver.GetMesh();
                    if(sharedMesh == null)
                        continue;

                    ci.mesh = sharedMesh;
                    // Receivers that report a skinned renderer get an extra -90 degree rotation
                    // about X in their local space before their world transform.
                    if (shadowReceiver.isSkinRender())
                    {
                        ci.transform = shadowReceiver.transform.localToWorldMatrix * rotMat;
                    }
                    else
                    {
                        ci.transform = shadowReceiver.transform.localToWorldMatrix;
                    }

                    mCombineInstances.Add(ci);
                }
            }

            // The existing mesh is cleared and refilled rather than replaced, so the filter keeps
            // the same Mesh object across rebuilds.
            if (receiverMesh != null)
                receiverMesh.Clear();
            else
            {
                receiverMesh = new Mesh();
                UnityEngine.Object.DontDestroyOnLoad(receiverMesh);
            }

            // An empty receiver list yields a mesh with no vertices, which makes Tick rebuild
            // again on the next frame. The position is recorded here for the 10-unit movement
            // check.
            receiverMesh.CombineMeshes(mCombineInstances.ToArray());
            this.lastCreateMeshPos = this.shadowRegionPos;
            shadowMeshFilter.mesh = receiverMesh;

            return true;
        }

        private float createMeshDistance = 10f;
        private Vector3 lastCreateMeshPos = Vector3.zero;
        
        /// <summary>
        /// Gives the shadow mesh the projector material and activates it; does nothing before
        /// SetShadowLv has created the mesh object.
        /// </summary>
        public void SetShadowReceiverObjMaterial()
        {
            if (this.shadowMeshRenderer == null)
                return;

            this.shadowMeshRenderer.sharedMaterial = this.ProjectorMaterial;

            if (this.shadowMeshObj.activeSelf == false)
            {
                this.shadowMeshObj.SetActive(true);
                this.shadowMeshRenderer.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Stores the caller's list as is; GetShadowReceiverMaterials returns that same list.
        /// </summary>
        public void SetShadowReceiverMaterials(List<Material> matList)
        {
            shadowReceiverMaterials = matList;
        }

        public List<Material> GetShadowReceiverMaterials()
        {
            return shadowReceiverMaterials;
        }

        /// <summary>
        /// Reused by every Tick to collect entries to remove, so no new list is made each frame.
        /// </summary>
        private List<ShadowData> deleteData = new List<ShadowData>();
        /// <summary>
        /// Upward shift applied to each plane's position in TickShadowPlanePool.
        /// </summary>
        private Vector3 offset = new Vector3(0, 0.02f, 0);
        // CombineInstance
        private List<CombineInstance> mCombineInstances = new List<CombineInstance>();
    }
}
