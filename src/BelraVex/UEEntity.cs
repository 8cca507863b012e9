using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// An engine object in the scene: its resource (PathName) loads through BelraVexRoot.ResMgr
    /// and is instantiated as its GameObject; position, rotation, scale, parent, layer and
    /// visibility set before the load are applied once it is there.
    /// </summary>
    public class UEEntity : UEComponentOperation
    {
        static long msEntityID = 0;

        protected GameObject mGameObject;
        protected Transform mParent;
        protected Vector3 mPosition = Vector3.zero;
        protected Quaternion mRotation = Quaternion.identity;
        protected Vector3 mScale = Vector3.one;
        protected bool mRendererVisible = true;
        protected AABB mAABB = new AABB();

        bool mVisible = true;
        int mLayer = 0;
        bool mDestroyed = false;
        UnityEngine.Object mLoadedAsset;
        Dictionary<long, UEEffect> mDicEffect = new Dictionary<long, UEEffect>();

        public UEEntity()
        {
            ID = ++msEntityID;
            PathName = string.Empty;
            StayType = ASSET_STAY_TYPE.USE_LIFE;
            LoadPriority = LOADPRIORITY.NORMAL;
            LoadType = UEENTITY_LOAD_TYPE.NONE;
            ResStatus = ResStatus.NONE;
            MaterialMan = new UEMaterialMan(this);
        }

        public UEEntity(string name) : this()
        {
            PathName = name;
        }

        public long ID { get; private set; }

        /// <summary>
        /// Asset name of the entity's resource, e.g. "Model&amp;Npc&amp;car.prefab".
        /// </summary>
        public string PathName { get; set; }

        public int EntityType { get; set; }

        public ASSET_STAY_TYPE StayType { get; set; }

        public LOADPRIORITY LoadPriority { get; set; }

        public UEENTITY_LOAD_TYPE LoadType { get; set; }

        public ResStatus ResStatus { get; protected set; }

        public UEMaterialMan MaterialMan { get; private set; }

        /// <summary>
        /// Told when the resource has loaded (or failed).
        /// </summary>
        public Action<UEEntityMessageParam> OnLoadResource;

        public GameObject GameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject != null ? mGameObject.transform : null; }
        }

        public Transform Parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        /// <summary>
        /// Position in the world, or relative to the parent when the entity has one (an effect on
        /// a bind point sits at its offset from it).
        /// </summary>
        public Vector3 Position
        {
            get
            {
                if (mGameObject != null)
                {
                    return mParent != null ? mGameObject.transform.localPosition : mGameObject.transform.position;
                }
                return mPosition;
            }
            set
            {
                mPosition = value;
                if (mGameObject != null)
                {
                    if (mParent != null)
                    {
                        mGameObject.transform.localPosition = value;
                    }
                    else
                    {
                        mGameObject.transform.position = value;
                    }
                }
            }
        }

        /// <summary>
        /// Rotation in the world, or relative to the parent when the entity has one.
        /// </summary>
        public Quaternion Rotation
        {
            get
            {
                if (mGameObject != null)
                {
                    return mParent != null ? mGameObject.transform.localRotation : mGameObject.transform.rotation;
                }
                return mRotation;
            }
            set
            {
                mRotation = value;
                if (mGameObject != null)
                {
                    if (mParent != null)
                    {
                        mGameObject.transform.localRotation = value;
                    }
                    else
                    {
                        mGameObject.transform.rotation = value;
                    }
                }
            }
        }

        public Vector3 Scale
        {
            get { return mScale; }
            set { SetScale(value); }
        }

        public bool Visible
        {
            get { return mVisible; }
            set { SetVisible(value); }
        }

        /// <summary>
        /// Render layer; applied to the whole object tree.
        /// </summary>
        public int Layer
        {
            get { return mLayer; }
            set
            {
                mLayer = value;
                if (mGameObject != null)
                {
                    SetLayerRecursively(mGameObject.transform, value, string.Empty);
                }
            }
        }

        public bool IsLoaded()
        {
            return ResStatus == ResStatus.OK;
        }

        /// <summary>
        /// Starts loading the resource through the resource manager; false when there is no
        /// resource name. Loading twice does nothing.
        /// </summary>
        public virtual bool Load()
        {
            if (string.IsNullOrEmpty(PathName))
            {
                return false;
            }
            if (ResStatus == ResStatus.LOADING || ResStatus == ResStatus.OK)
            {
                return true;
            }
            ResStatus = ResStatus.LOADING;
            BelraVexRoot.ResMgr.GetAsset(PathName, OnLoadAsset, LoadPriority, StayType, LOAD_ASYNC.ASYNC);
            return true;
        }

        void OnLoadAsset(string name, object asset)
        {
            if (mDestroyed)
            {
                if (asset != null)
                {
                    BelraVexRoot.ResMgr.ReleaseAsset(name);
                }
                return;
            }
            mLoadedAsset = asset as UnityEngine.Object;
            OnResourceLoaded(UEMODEL_TYPE.ENTITY, name, mLoadedAsset != null && OnLoadRes(name));
        }

        /// <summary>
        /// Ends a load of the entity's resource (or model): sets the status and tells
        /// OnLoadResource.
        /// </summary>
        internal void OnResourceLoaded(UEMODEL_TYPE type, string name, bool success)
        {
            UEEntityMessageParam param = new UEEntityMessageParam(type);
            param.Path = name;
            param.IsAllLoaded = true;
            param.LoadSuccess = success;
            if (!success)
            {
                ResStatus = ResStatus.FAILED;
                UELogMan.LogError("entity load resource error: " + name, LoggerFile.LF_DEFAULT);
            }
            if (OnLoadResource != null)
            {
                OnLoadResource(param);
            }
        }

        internal bool IsDestroyed
        {
            get { return mDestroyed; }
        }

        /// <summary>
        /// Instantiates the loaded resource and applies the stored transform, layer and
        /// visibility.
        /// </summary>
        protected virtual bool OnLoadRes(string name)
        {
            GameObject obj = UnityEngine.Object.Instantiate(mLoadedAsset) as GameObject;
            if (obj == null)
            {
                return false;
            }
            mGameObject = obj;
            ResStatus = ResStatus.OK;
            OnLoadSetParent();
            mGameObject.transform.localScale = mScale;
            SetLayerRecursively(mGameObject.transform, mLayer, string.Empty);
            mGameObject.SetActive(mVisible);
            SetAutoDestory();
            UpdateModelAABB();
            return true;
        }

        protected virtual void OnLoadSetParent()
        {
            if (mParent != null)
            {
                SetParent(mParent);
            }
            else
            {
                Position = mPosition;
                Rotation = mRotation;
            }
        }

        protected virtual void SetParent(Transform parent)
        {
            mParent = parent;
            if (mGameObject != null)
            {
                mGameObject.transform.parent = parent;
                Position = mPosition;
                Rotation = mRotation;
            }
        }

        protected virtual void SetScale(Vector3 scale)
        {
            mScale = scale;
            if (mGameObject != null)
            {
                mGameObject.transform.localScale = scale;
            }
        }

        public void SetVisible(bool visible)
        {
            mVisible = visible;
            if (mGameObject != null && mGameObject.activeSelf != visible)
            {
                mGameObject.SetActive(visible);
            }
        }

        public virtual void SetRenderLayer(int layer, string excepthang = "")
        {
            if (mGameObject != null)
            {
                SetLayerRecursively(mGameObject.transform, layer, excepthang);
            }
        }

        static void SetLayerRecursively(Transform t, int layer, string excepthang)
        {
            if (!string.IsNullOrEmpty(excepthang) && t.name == excepthang)
            {
                return;
            }
            t.gameObject.layer = layer;
            for (int i = 0; i < t.childCount; i++)
            {
                SetLayerRecursively(t.GetChild(i), layer, excepthang);
            }
        }

        /// <summary>
        /// The entity's own transform for an empty name, else the child of that name at any
        /// depth.
        /// </summary>
        public virtual Transform GetTransform(string name)
        {
            if (mGameObject == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                return mGameObject.transform;
            }
            return FindChild(mGameObject.transform, name);
        }

        static Transform FindChild(Transform t, string name)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindChild(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetUnityComponent<T>() where T : Component
        {
            if (mGameObject == null)
            {
                return null;
            }
            return mGameObject.GetComponent<T>();
        }

        internal virtual List<Renderer> GetActiveRenderer()
        {
            List<Renderer> lst = new List<Renderer>();
            if (mGameObject != null)
            {
                lst.AddRange(mGameObject.GetComponentsInChildren<Renderer>(false));
            }
            return lst;
        }

        internal virtual Vector3 GetEntityScale()
        {
            return mScale;
        }

        /// <summary>
        /// The box (kept relative to the entity) scaled and moved to the entity's place.
        /// </summary>
        public AABB GetAABBInWorld()
        {
            AABB world = new AABB();
            Vector3 scale = GetEntityScale();
            Vector3 pos = Position;
            world.Mins = pos + Vector3.Scale(mAABB.Mins, scale);
            world.Maxs = pos + Vector3.Scale(mAABB.Maxs, scale);
            return world;
        }

        /// <summary>
        /// Takes the box a subclass just wrote into mAABB and refreshes what depends on it.
        /// </summary>
        protected void SetAABB()
        {
            UpdateDebugAABB();
        }

        protected virtual void UpdateModelAABB()
        {
        }

        protected virtual void UpdateDebugAABB()
        {
        }

        protected virtual void SetAutoDestory()
        {
        }

        protected virtual void OnDestroyEffect()
        {
        }

        /// <summary>
        /// Adds an effect bound to this entity (to the transform the parameter names, or the
        /// entity itself); returns the effect's id (its use mask).
        /// </summary>
        public long AddEffect(EffectParam param)
        {
            UEEffect effect = BelraVexRoot.EffectMan.AddEffect(param, this);
            if (effect == null)
            {
                return -1;
            }
            mDicEffect[effect.UseMask] = effect;
            return effect.UseMask;
        }

        internal virtual void Update()
        {
            UpdateComponents();
            MaterialMan.Update();
        }

        public virtual void LateUpdate()
        {
        }

        public void Destroy()
        {
            OnDestroy();
        }

        /// <summary>
        /// Destroys the object, gives the resource back to the resource manager and drops the
        /// components.
        /// </summary>
        internal override void OnDestroy()
        {
            if (mDestroyed)
            {
                return;
            }
            mDestroyed = true;
            base.OnDestroy();
            MaterialMan.OnDestroy();
            // The effects bound to the entity go with it.
            if (BelraVexRoot.EffectMan != null)
            {
                foreach (KeyValuePair<long, UEEffect> each in mDicEffect)
                {
                    BelraVexRoot.EffectMan.CacheEffect(each.Value.PathName, each.Key);
                }
            }
            mDicEffect.Clear();
            if (mGameObject != null)
            {
                UnityEngine.Object.Destroy(mGameObject);
                mGameObject = null;
            }
            if (mLoadedAsset != null)
            {
                mLoadedAsset = null;
                BelraVexRoot.ResMgr.ReleaseAsset(PathName);
            }
            ResStatus = ResStatus.NONE;
        }
    }
}
