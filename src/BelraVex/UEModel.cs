/*
 * Wraps an actor's model: construction sets up its action manager and a unit scale, LoadModel asks
 * for the model asset asynchronously, and OnLoadModel receives it. Every query or change on bones,
 * renderers, skins and attachments first checks IsLoaded. Calls made before the data arrives
 * therefore return null, false or an empty list, or do nothing, instead of reaching data that
 * isn't there. Callers such as the material effects depend on these fallbacks while the asset is
 * still loading.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A model (".mod" data) of an actor: skeleton, skins, attachments and actions. Until its
    /// data has loaded the model has no bones, skins or attachments to work on, so those calls
    /// report failure (or nothing) instead of acting.
    /// </summary>
    public class UEModel : UEBaseComponent
    {
        public UEModel()
        {
            // The action manager exists from construction, so it can be used before the model has
            // loaded.
            ActionMan = new UEActionMan();
            Scale = 1.0f;
        }

        public UEActionMan ActionMan { get; private set; }

        public UEModelDynCov ModelDynCov { get; private set; }

        public Transform ModelTransform { get; private set; }

        public float Scale { get; set; }

        public bool HasDefaultSkin { get; private set; }

        /// <summary>
        /// True once the model data has been read.
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Reads the model data from the ".mod" asset.
        /// </summary>
        internal bool LoadDataFromBytes(string name, UnityEngine.Object obj)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Loads the model asset through the resource manager; a model that can't be loaded
        /// fails its entity's load.
        /// </summary>
        public void LoadModel(string name)
        {
            // Nothing is returned here; success or failure is only known when OnLoadModel runs.
            BelraVexRoot.ResMgr.GetAsset(name, OnLoadModel, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
        }

        void OnLoadModel(string name, object obj)
        {
            // Owner may not be an entity; in that case a failed load is reported to no one.
            UEEntity entity = Owner as UEEntity;
            if (obj == null)
            {
                // A destroyed entity is not told about the failure; a live one gets the failure
                // for its ENTITY part.
                if (entity != null && !entity.IsDestroyed)
                {
                    entity.OnResourceLoaded(UEMODEL_TYPE.ENTITY, name, false);
                }
                return;
            }
            throw new System.NotImplementedException();
        }

        public Transform GetSkeletonTransform(string name)
        {
            // Before loading, no skeleton transform is found, whatever the name.
            if (!IsLoaded)
            {
                return null;
            }
            throw new System.NotImplementedException();
        }

        public Transform GetNearestBJHangPoint(Vector3 curPos)
        {
            if (!IsLoaded)
            {
                return null;
            }
            throw new System.NotImplementedException();
        }

        public bool GetModelAABB(ref AABB aabb)
        {
            // On false, the aabb passed by ref is left as the caller set it, so check the result
            // before using it.
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public List<Renderer> GetActiveRenderer()
        {
            if (!IsLoaded)
            {
                // An empty list, not null, is returned so callers can loop over it.
                // UEMaterial.SetMaterial, for instance, then changes no renderer but still marks
                // its materials as set, and a later ResetMaterial puts them on once renderers
                // exist.
                return new List<Renderer>();
            }
            throw new System.NotImplementedException();
        }

        public bool AddEntityAttacher(string hanger, UEEntity entity, string hh, string cc)
        {
            // Attaching before load fails and is not queued, so the caller must attach again after
            // loading.
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public bool AddObjectAttacher(string hanger, string file, string hh, string cc)
        {
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public bool EquipAttacher(string hanger, string file, string hh, string cc)
        {
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public void ChangeAttacherHangPoint(string hanger, string newhh, string newcc, ATTACH_FOLLOW_TYPE type)
        {
            // Changes to hang points, removals and the render layer are dropped silently before
            // load, with no result to show it.
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public bool DettachEntityHanger(string hanger)
        {
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public object GetAttacher(string hanger)
        {
            if (!IsLoaded)
            {
                return null;
            }
            throw new System.NotImplementedException();
        }

        public void RemoveAttacher(string hanger)
        {
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public bool SetDefaultAttacher()
        {
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public void RemoveDefaultAttacher()
        {
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public bool SetDefaultSkin(SkinModelType type)
        {
            // HasDefaultSkin is left unchanged when this returns false.
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public bool SetModelSkin(string name, SkinModelType type)
        {
            if (!IsLoaded)
            {
                return false;
            }
            throw new System.NotImplementedException();
        }

        public void RemoveSkin(SkinModelType type)
        {
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public void SetIsHideWeapon(bool hide)
        {
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public void SetRenderLayer(int layer, string excepthang)
        {
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }

        public void LateUpdate()
        {
            // Per-frame work is skipped until the model has loaded.
            if (!IsLoaded)
            {
                return;
            }
            throw new System.NotImplementedException();
        }
    }
}
