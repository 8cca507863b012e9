/*
 * Wraps a pooled visual effect entity. It records the scale found at load so that each reuse
 * starts from it, and it caches the line and trail renderers of the loaded object. On destroy it
 * decides whether to hand the instance back to the effect pool or only hide it. A typical reuse
 * calls Reset to hide and reparent, then Begin or InitSetting to show and reinitialise. A
 * process-wide counter hands out UseMask ids, which are passed along with the path when the effect
 * is cached.
 */
using UnityEngine;
namespace BelraVex
{
    public class UEEffect : UEEntity
    {
        /// <summary>
        /// This counter is shared by all effects. AddUseMask pre-increments it, so the first id
        /// handed out is 1, the next is 2, and so on.
        /// </summary>
        private static long mEffectUseMask = 0;

        protected Vector3   mOriScale  = Vector3.one;

        private UEEffectSetting _Setting;

        private bool             mOriAutoDestroy;
        /// <summary>
        /// Filled once on the first successful load, including inactive children, and reused on
        /// every later reuse of the instance.
        /// </summary>
        private LineRenderer[]   mCachedLR;
        private TrailRenderer[]  mCachedTR;

        public EffectLV EffectLv { get; set; }

        public long UseMask { get; set; }

        public bool FollowBindPoint { get; set; }

        /// <summary>
        /// true:可以回到资源池管理 false:自我销毁即可
        /// </summary>
        public bool CanRelease { get; private set; }


        public UEEffectSetting EffectSetting
        {
            get { return this._Setting;}
            private set { this._Setting = value; }
        }

        public UEEffect(string name) : base(name)
        {
            this.Layer = (int)GameLayer.LayerEffect;
        }

        public UEEffect()
        {
            this.Layer = (int)GameLayer.LayerEffect;
        }


        internal void SetReleaseState(bool canrelease)
        {
            this.CanRelease = canrelease;
        }

        internal void SetStayType(ASSET_STAY_TYPE staytype)
        {
            // Only GAME_LIFE is applied; any other stay type leaves the current value unchanged.
            if (staytype == ASSET_STAY_TYPE.GAME_LIFE) {
                this.StayType = staytype;
            }
        }
        internal long AddUseMask()
        {
            this.UseMask = ++ mEffectUseMask;
            return this.UseMask;
        }

        public void Begin()
        {
            // mOriScale is the scale captured in OnLoadRes, so a scale changed during a previous
            // use does not carry over.
            this.Scale = this.mOriScale;
            this.SetVisible(true);
            this.mRendererVisible = true;

            if (null != this._Setting) {
                _Setting.Init(this.EffectLv);
            }
        }

        /// <summary>
        /// Reset: active be false
        /// </summary>
        /// <param name="parent"></param>
        public void Reset(Transform parent)
        {
            this.mRendererVisible = false;
            this.SetVisible(false);
            this.CanRelease       = false;
            this.Parent           = parent;
            
            // Emptying every cached line renderer stops a reused effect from showing the line from
            // its previous use.
            if (mCachedLR != null) {
                for (int i = 0; i < mCachedLR.Length; i++) {
                    if (mCachedLR[i] != null) {
                        mCachedLR[i].positionCount = 0;
                    }
                }
                this.Layer            = (int)GameLayer.LayerEffect;
            }
        }

        public void InitSetting()
        {
            if (null != this._Setting) {
                _Setting.Init(this.EffectLv);
            }

            // Clearing the trails drops points left from where the effect last was, so a reused
            // effect does not draw a streak to its new spot.
            if (mCachedTR != null) {
                for (int i = 0; i < mCachedTR.Length; i++) {
                    if (mCachedTR[i] != null) {
                        mCachedTR[i].Clear();
                    }
                }
            }

        }

        protected override void UpdateDebugAABB()
        {
            // virtual method not impl
        }

        protected override void SetScale(Vector3 scale)
        {
            if (this.GameObject != null) {
                GameObject.transform.localScale = scale;
            }
            this.mScale = scale;
        }

        protected override void SetParent(Transform parent)
        {
            // Bound effects use the base class parenting. Free effects only take a non-null
            // parent, then re-apply the stored position, rotation and scale through their setters.
            if (FollowBindPoint) {
                base.SetParent(parent);
            }
            else {
                if (null != parent) {
                    if (null != GameObject) {
                        GameObject.transform.parent = parent;
                    }
                    this.mParent = parent;
                }
                this.Position = this.mPosition;
                this.Rotation = this.mRotation;
                this.Scale = this.mScale;
            }
        }

        //设置特效挂载点为输入的distransform（因为特效池挂载若与阴影挂载同级则阴影>=1个时，则出现特效池阴影主角阴影一起错误，所以改阴影挂载结构，但是实例化的特效需从动态实例化排除放于特效池，用SetParentEffect）
        public void SetEffectParentToEffectPool(Transform parent)
        {
            if ( null == parent) {
                Position = mPosition;
                Rotation = mRotation;
                return;
            }
            // Before the object exists the parent is only remembered. OnLoadSetParent applies it
            // once the resource has loaded.
            if (null == GameObject) {
                mParent = parent;
                return;
            }
            // An object that is inactive in the hierarchy is marked not visible before it moves
            // under the pool parent.
            if (!GameObject.activeInHierarchy) {
                Visible = false;
            }

            GameObject.transform.parent = parent;
            Position = mPosition;
            Rotation = mRotation;
        }

        protected override void OnLoadSetParent()
        {
            if (null != mParent) {
                this.Parent = mParent;
            }
            else {
                this.Position = this.mPosition;
                this.Rotation = this.mRotation;
            }
        }

        protected override bool OnLoadRes(string name)
        {
            if (!base.OnLoadRes(name)) {
                return false;
            }
			this._Setting   = GetUnityComponent<UEEffectSetting>();
            if (null != this._Setting) {
                _Setting.Init(this.EffectLv);
            }

            if (mCachedLR == null && this.GameObject != null) {
                mCachedLR = this.GameObject.GetComponentsInChildren<LineRenderer>(true);
            }

            if (mCachedTR == null && this.GameObject != null) {
                mCachedTR = this.GameObject.GetComponentsInChildren<TrailRenderer>(true);
            }

            // The scale is captured after loading so that Begin can restore it each time the
            // effect is reused.
            mOriScale = this.mScale;

            return true;
        }

        protected override void SetAutoDestory()
        {
            // 特效播放激活回调，销毁特效到池，放在UEEffectSetting的onDestroy
            UEEffectSetting settings = this.mGameObject.GetComponent<UEEffectSetting>();
			if(null!= settings)
			{
				settings.OnDestroyHandler = OnDestroyEffect;
			}
        }

        protected override void OnDestroyEffect()
        {
            // Releasable effects go back to the effect manager's cache under their path and use
            // mask. All other effects are only hidden, so their object stays alive.
            if (this.CanRelease) {
                BelraVexRoot.EffectMan.CacheEffect(this.PathName, this.UseMask);
            }
            else {
                this.SetVisible(false);
            }
        }

        protected override void UpdateModelAABB()
        {
        }
    }
}
