using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// Base of the material effects: Begin makes the effect's material from its shader asset
    /// (mShaderName) and puts copies of it on the object's active renderers, keeping the old
    /// materials; the effect runs for TotalTime seconds (or until stopped when Continued), then
    /// the old materials come back.
    /// </summary>
    public class UEMaterial
    {
        protected string mShaderName = string.Empty;
        protected UEMaterialType mMaterialType;
        protected Material mMaterial;
        protected MaterialParam mParam;
        protected float mTime;
        protected bool mMatSeted;
        protected bool mEnable;
        protected Dictionary<Renderer, Material[]> mOldMatDic = new Dictionary<Renderer, Material[]>();
        protected Dictionary<Renderer, Material[]> mNewMatDic = new Dictionary<Renderer, Material[]>();

        public UEMaterialType MaterialType
        {
            get { return mMaterialType; }
        }

        public bool Enable
        {
            get { return mEnable; }
            set
            {
                if (mEnable == value)
                {
                    return;
                }
                mEnable = value;
                if (mEnable)
                {
                    OnEnabled();
                }
                else
                {
                    OnDisabled();
                }
            }
        }

        /// <summary>
        /// True while the effect's materials are on the renderers.
        /// </summary>
        public bool CanPlay
        {
            get { return mMatSeted; }
        }

        public virtual bool Begin(MaterialParam param)
        {
            if (param == null)
            {
                return false;
            }
            mParam = param;
            mTime = 0f;
            mEnable = true;
            if (!CreateMaterial(mShaderName))
            {
                mEnable = false;
                return false;
            }
            SetMaterial(mShaderName);
            return true;
        }

        /// <summary>
        /// Starts over from the beginning.
        /// </summary>
        public virtual void Play()
        {
            mTime = 0f;
            if (!mEnable)
            {
                mEnable = true;
                OnEnabled();
            }
            if (!mMatSeted)
            {
                SetMaterial(mShaderName);
            }
        }

        /// <summary>
        /// Loads the shader asset and makes the effect's material from it; an effect without a
        /// shader works on the renderers' own materials.
        /// </summary>
        protected virtual bool CreateMaterial(string shaderName)
        {
            if (string.IsNullOrEmpty(shaderName))
            {
                return true;
            }
            if (mMaterial != null)
            {
                return true;
            }
            Shader shader = BelraVexRoot.ResMgr.GetAsset(shaderName) as Shader;
            if (shader == null)
            {
                UELogMan.LogError("material effect cant find shader: " + shaderName, LoggerFile.LF_DEFAULT);
                return false;
            }
            mMaterial = new Material(shader);
            return true;
        }

        /// <summary>
        /// Puts a copy of the effect's material (with each old material's main texture) in every
        /// slot of every active renderer, once.
        /// </summary>
        protected virtual void SetMaterial(string shaderName)
        {
            if (mMaterial == null || mNewMatDic.Count > 0)
            {
                return;
            }
            List<Renderer> ls = GetActiveRender();
            if (ls == null)
            {
                mEnable = false;
                return;
            }
            for (int i = 0; i < ls.Count; ++i)
            {
                Renderer render = ls[i];
                if (render == null || mOldMatDic.ContainsKey(render))
                {
                    continue;
                }
                Material[] olds = render.sharedMaterials;
                Material[] news = new Material[olds.Length];
                for (int j = 0; j < olds.Length; ++j)
                {
                    news[j] = new Material(mMaterial);
                    if (olds[j] != null && olds[j].HasProperty("_MainTex"))
                    {
                        news[j].SetTexture("_MainTex", olds[j].GetTexture("_MainTex"));
                    }
                }
                mOldMatDic.Add(render, olds);
                mNewMatDic.Add(render, news);
                render.sharedMaterials = news;
            }
            mMatSeted = true;
        }

        /// <summary>
        /// Puts the old materials back.
        /// </summary>
        protected virtual void RecoverMaterial()
        {
            if (!mMatSeted)
            {
                return;
            }
            mMatSeted = false;
            foreach (KeyValuePair<Renderer, Material[]> each in mOldMatDic)
            {
                if (each.Key != null)
                {
                    each.Key.sharedMaterials = each.Value;
                }
            }
            mOldMatDic.Clear();
            mNewMatDic.Clear();
            OnSetMaterialRecoverFinished();
        }

        /// <summary>
        /// Puts the effect's materials back on after the renderers changed (e.g. a new skin).
        /// </summary>
        public virtual bool ResetMaterial()
        {
            if (!mEnable || mParam == null)
            {
                return false;
            }
            RecoverMaterial();
            SetMaterial(mShaderName);
            return mMatSeted;
        }

        /// <summary>
        /// An effect that hides its object does so once the old materials are back.
        /// </summary>
        protected virtual void OnSetMaterialRecoverFinished()
        {
            if (mParam != null && mParam.CanHideEntity())
            {
                mParam.HideEntity();
            }
        }

        protected List<Renderer> GetActiveRender()
        {
            if (mParam == null)
            {
                return null;
            }
            if (mParam.Entity != null)
            {
                return mParam.Entity.GetActiveRenderer();
            }
            if (mParam.MatObj != null)
            {
                return new List<Renderer>(mParam.MatObj.GetComponentsInChildren<Renderer>(false));
            }
            return null;
        }

        /// <summary>
        /// Counts the effect's time; one that is not Continued ends after TotalTime.
        /// </summary>
        public virtual void Update()
        {
            if (!mEnable || mParam == null)
            {
                return;
            }
            mTime += Time.deltaTime;
            if (!mParam.Continued && mTime >= mParam.TotalTime)
            {
                Enable = false;
            }
        }

        protected virtual void OnEnabled()
        {
        }

        protected virtual void OnDisabled()
        {
            RecoverMaterial();
        }

        public virtual void OnDestroy()
        {
            mEnable = false;
            RecoverMaterial();
            mMaterial = null;
            mParam = null;
        }
    }
}
