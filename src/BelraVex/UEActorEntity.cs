/*
 * Implements an actor entity that owns an optional UEModel and an animation component, and passes
 * attachment, skin, action and collision requests to the model, returning false or null or doing
 * nothing while no model is loaded. Visual states are set by building a material parameter and
 * handing it to the inherited material manager; the toggle methods stop the same material type
 * when disabled. Load moves the load state from NONE or NO_WAITING into a loading state on its
 * first call, and only on a later call loads a model for ".mod" paths or falls back to the base
 * loader. Each Update stores the squared camera distance and registers the entity as a shadow
 * caster when it is visible, has shadows enabled and is within 20 units; OnDestroy unregisters it.
 */
namespace BelraVex
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UEActorEntity : UEEntity, IDetourSender
    {
        protected string mModelPath;
        /// <summary>
        /// Bit set; the constructor sets it to 15, the lowest four bits, and GetMotionAilityFlags
        /// returns it unchanged.
        /// </summary>
        protected int mMotionAilityFlags;
        /// <summary>
        /// Created in the constructor, so it exists before any model loads; the animation methods
        /// still check it for null.
        /// </summary>
        private UEEntityAnimationComponent mAnimComp;
        private bool mCanDetour;
        /// <summary>
        /// Stays null until LoadModel runs, which is why nearly every forwarding method checks it
        /// first.
        /// </summary>
        private UEModel mModel;
        /// <summary>
        /// One bit per UEMODEL_TYPE, where the bit index is the enum's integer value; for example,
        /// a flag with value 3 uses mask 8.
        /// </summary>
        protected int mModelSkipFlag;
        private bool mHasShadow;
        /// <summary>
        /// Squared distance, so Update can compare it against 400 (20 units squared) without taking
        /// a square root.
        /// </summary>
        private float mSqrDistToCamera;

        public UEActorEntity()
        {
            this.mModelPath = string.Empty;
            base.Layer = 13;
            this.mAnimComp = base.AddComponent<UEEntityAnimationComponent>();
            this.mMotionAilityFlags = 15;
        }

        public void AddModelSkipFlag(UEMODEL_TYPE flag)
        {
            // ORing makes a repeated add harmless; for example, adding value 2 twice still leaves
            // mask 4.
            this.mModelSkipFlag |= 1 << ((int) flag);
        }

        public bool AddEntityAttacher(string hanger, UEEntity entity, string hh, string cc)
        {
            if (this.mModel != null)
            {
                return this.mModel.AddEntityAttacher(hanger, entity, hh, cc);
            }
            return false;
        }

        public bool AddObjectAttacher(string hanger, string file, string hh, string cc)
        {
            // Short-circuits so the model is never touched when it is null; a missing model reads
            // as failure.
            return ((this.mModel != null) && this.mModel.AddObjectAttacher(hanger, file, hh, cc));
        }

        public void Blink(bool enable = true)
        {
            if (enable)
            {
                // Continued keeps the effect active until Blink(false) stops this material type.
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.Blink,
                    Continued = true
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.Blink);
            }
        }

        public void ChangeAttacherHangPoint(string hanger, string newhh, string newcc)
        {
            if (this.mModel != null)
            {
                // Always passes ATTACH_FOLLOW_TYPE.NONE; callers can't choose a follow mode here.
                this.mModel.ChangeAttacherHangPoint(hanger, newhh, newcc, ATTACH_FOLLOW_TYPE.NONE);
            }
        }

        public void ChangeToGray(bool enable = true, bool restart = false)
        {
            if (enable)
            {
                // Unlike Blink, this passes the caller's restart flag through as ReStart.
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.Gray,
                    Continued = true,
                    ReStart = restart
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.Gray);
            }
        }

        public void Chill(bool enable = true)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.CHILL,
                    Continued = true
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.CHILL);
            }
        }

        public void ClearModelSkipFlag()
        {
            // Clears every bit at once, so IsModelSkipFlag then returns false for all types.
            this.mModelSkipFlag = 0;
        }

        public bool DettachEntityHanger(string hanger)
        {
            if (this.mModel != null)
            {
                return this.mModel.DettachEntityHanger(hanger);
            }
            return false;
        }

        /// <summary>
        /// time is in milliseconds and is converted to seconds; the default 0x9c4 is 2500 ms, which
        /// becomes 2.5 s.
        /// </summary>
        public void Dissolve(DissolveType type, Color color, uint time = 0x9c4, bool opposite = false)
        {
            // Always restarts and sets Hide, whatever the dissolve direction in opposite.
            DissolveParam param = new DissolveParam(this) {
                MatType = UEMaterialType.Dissolve,
                TotalTime = ((float) time) * 0.001f,
                DissolveType = type,
                DissolveColor = color,
                AntiSolvent = opposite,
                ReStart = true,
                Hide = true
            };
            base.MaterialMan.SetMaterial(param);
        }

        public bool EquipAttacher(string hanger, string file, string hh, string cc)
        {
            return ((this.mModel != null) && this.mModel.EquipAttacher(hanger, file, hh, cc));
        }

        /// <summary>
        /// fadetime is in milliseconds; the default 0x3e8 is 1000 ms, which becomes TotalTime 1 s.
        /// </summary>
        public void Fade(uint fadetime = 0x3e8, bool fadein = true, bool restart = false, bool influencechild = true, float full = 1f)
        {
            FadeParam param = new FadeParam(this) {
                MatType = UEMaterialType.Fade,
                TotalTime = ((float) fadetime) * 0.001f,
                IsFadeIn = fadein,
                ReStart = restart,
                InfluenceChild = influencechild
            };
            // Only a fade-out sets Hide; a fade-in leaves it at the parameter's default.
            if (!fadein)
            {
                param.Hide = true;
            }
            // Full is set after the initializer, so it applies to both fade directions.
            param.Full = full;
            base.MaterialMan.SetMaterial(param);
        }

        public UEDynCollideData GetCollide()
        {
            // Returns null when either the model or its dynamic collision data is missing;
            // IntersectRayForConvex uses that null to fall back to the AABB test.
            if ((this.Model != null) && (this.Model.ModelDynCov != null))
            {
                return this.Model.ModelDynCov.GetCollide();
            }
            return null;
        }

        public int GetMotionAilityFlags()
        {
            return this.mMotionAilityFlags;
        }

        public object GetModelAttacher(string hanger)
        {
            if (this.mModel != null)
            {
                return this.mModel.GetAttacher(hanger);
            }
            return null;
        }

        public Transform GetModelTransform(string name)
        {
            if (this.mModel == null)
            {
                return null;
            }
            // A null or empty name selects the model's root transform; any other name is looked up
            // as a skeleton bone.
            if (string.IsNullOrEmpty(name))
            {
                return this.mModel.ModelTransform;
            }
            return this.mModel.GetSkeletonTransform(name);
        }

        public Transform GetNearestBJHangPoint(Vector3 curPos)
        {
            if (this.mModel == null)
            {
                // Without a model this returns the entity's own transform instead of null, so
                // callers always get a usable point.
                return this.transform;
            }
            return this.mModel.GetNearestBJHangPoint(curPos);
        }

        public void Highlight(float time)
        {
            // time is passed straight through as TotalTime in seconds, unlike Fade and Dissolve,
            // which take milliseconds.
            MaterialParam param = new MaterialParam(this) {
                MatType = UEMaterialType.HighLight,
                Continued = false,
                ReStart = false,
                TotalTime = time
            };
            base.MaterialMan.SetMaterial(param);
        }

        public void Immune(bool enable = true)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.Immune,
                    Continued = true
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.Immune);
            }
        }

        public void Invincible(float time = 0.3f)
        {
            MaterialParam param = new MaterialParam(this) {
                MatType = UEMaterialType.Invincible,
                Continued = false,
                ReStart = false,
                TotalTime = time
            };
            base.MaterialMan.SetMaterial(param);
        }

        public bool IsActionPlaying(string actionname)
        {
            if (this.mModel == null)
            {
                return false;
            }
            UEEntityAction action = this.mModel.ActionMan.GetAction(actionname);
            // True only if the action found under that name has exactly the same ActName (a
            // case-sensitive match) and its life is not over.
            return ((action != null) && (action.ActName.Equals(actionname) && !action.LifeOver));
        }

        public bool IsModelSkipFlag(UEMODEL_TYPE flag)
        {
            // Tests one bit; for example, with mask 0b0100, flag value 2 gives true and flag value
            // 1 gives false.
            return ((this.mModelSkipFlag & (1 << ((int) flag))) > 0);
        }

        /// <summary>
        /// Tests only the world AABB. The ray segment is direction scaled by traceDist, so hitFraction is a
        /// fraction of that segment; for example 0.25 of a 40 unit trace gives hitDist 10.
        /// </summary>
        public bool IntersectRay(UERayTrace traceInfo, out float hitDist)
        {
            float hitFraction;
            Vector3 hitPos;
            Vector3 hitNormal;
            AABB aABBInWorld = this.GetAABBInWorld();
            if (UECollisionUtil.RayToAABB3(traceInfo.ray.origin, traceInfo.ray.direction * traceInfo.traceDist, aABBInWorld.Mins, aABBInWorld.Maxs, out hitPos, out hitFraction, out hitNormal))
            {
                hitDist = traceInfo.traceDist * hitFraction;
                return true;
            }
            // A miss reports a very large distance, about int.MaxValue, so it compares as farther
            // than any real hit.
            hitDist = 2.1474836E+09f;
            return false;
        }

        /// <summary>
        /// Prefers the model's dynamic collision data, traced by the scene's collision manager;
        /// only when that data is absent does it use the world AABB test, so a convex miss does not
        /// fall back to the box.
        /// </summary>
        public bool IntersectRayForConvex(UERayTrace traceInfo, out float hitDist)
        {
            UEDynCollideData collide = this.GetCollide();
            if (collide != null)
            {
                if (BelraVexRoot.Scene.CollisioinMan.RayTrace(traceInfo.ray.origin, traceInfo.ray.direction * traceInfo.traceDist, traceInfo, collide))
                {
                    // Reads the distance that RayTrace wrote into traceInfo.traceRt; unlike the
                    // AABB branch, it is not scaled from a fraction here.
                    hitDist = traceInfo.traceRt.hitDist;
                    return true;
                }
            }
            else
            {
                float hitFraction;
                Vector3 hitPos;
                Vector3 hitNormal;
                AABB aABBInWorld = this.GetAABBInWorld();
                if (UECollisionUtil.RayToAABB3(traceInfo.ray.origin, traceInfo.ray.direction * traceInfo.traceDist, aABBInWorld.Mins, aABBInWorld.Maxs, out hitPos, out hitFraction, out hitNormal))
                {
                    hitDist = traceInfo.traceDist * hitFraction;
                    return true;
                }
            }
            hitDist = 2.1474836E+09f;
            return false;
        }

        public override bool Load()
        {
            // The first call from NONE or NO_WAITING only marks the entity as loading and returns
            // true; a later call does the actual work.
            if (this.LoadType == UEENTITY_LOAD_TYPE.NONE)
            {
                this.LoadType = UEENTITY_LOAD_TYPE.LOADING;
                return true;
            }
            if (this.LoadType == UEENTITY_LOAD_TYPE.NO_WAITING)
            {
                this.LoadType = UEENTITY_LOAD_TYPE.LOADING_NO_WAITING;
                return true;
            }
            // An entity that is already loaded reports success without loading again.
            if (this.IsLoaded())
            {
                return true;
            }
            // Both ".mod" and ".mod.bytes" paths go to the model loader; any other path uses the
            // base entity load.
            if (base.PathName.EndsWith(".mod") || base.PathName.EndsWith(".mod.bytes"))
            {
                return this.LoadModel(base.PathName);
            }
            return base.Load();
        }

        private bool LoadModel(string name)
        {
            // Reuses an existing UEModel component so repeated loads don't stack several models on
            // one object.
            this.mModel = base.GetComponent<UEModel>();
            if (this.mModel == null)
            {
                this.mModel = base.AddComponent<UEModel>();
            }
            this.mModel.LoadModel(name);
            // Reflects only whether a model component exists, not whether UEModel.LoadModel
            // succeeded.
            return (this.mModel != null);
        }

        public void MonsterRankChange(bool isSilver, bool restart = false)
        {
            MaterialParam param = new MaterialParam(this) {
                IsSilver = isSilver,
                MatType = UEMaterialType.GoldSilverRank,
                Continued = true
            };
            base.MaterialMan.SetMaterial(param);
        }

        public void NoMaterialFade(uint fadetime = 0x3e8, bool fadein = true, bool restart = false)
        {
            // Same millisecond conversion and Hide rule as Fade, but without InfluenceChild or
            // Full.
            FadeParam param = new FadeParam(this) {
                MatType = UEMaterialType.NoMaterialFade,
                TotalTime = ((float) fadetime) * 0.001f,
                IsFadeIn = fadein,
                ReStart = restart
            };
            if (!fadein)
            {
                param.Hide = true;
            }
            base.MaterialMan.SetMaterial(param);
        }

        public override void LateUpdate()
        {
            // Base update runs first, then the model's, so the model sees this frame's entity
            // state.
            base.LateUpdate();
            if (this.mModel != null)
            {
                this.mModel.LateUpdate();
            }
        }

        public bool PlayAction(UEActionParam param)
        {
            return ((this.mModel != null) && this.mModel.ActionMan.PlayAction(param));
        }

        internal bool PlayActionAnimation(UEAnimationParam param)
        {
            return ((this.mAnimComp != null) && this.mAnimComp.PlayActionAnimation(param));
        }

        public bool PlayAnimation(string clipname, PlayMode mode = 0)
        {
            return ((this.mAnimComp != null) && this.mAnimComp.PlayAnimation(clipname, mode));
        }

        public int PlayAttackActionByName(UEActionParam param)
        {
            // Returns -1 without creating anything when the effect is not shown; otherwise the
            // result is the new attack action's hash code.
            if (!param.showeffect)
            {
                return -1;
            }
            // Prefixes the action name with "Effect&AttackAction&"; PreLoadAtt builds the same
            // name, so preloading and playing resolve the same entry.
            string attName = "Effect&AttackAction&" + param.actName;
            UEAttackActionParam param2 = new UEAttackActionParam {
                CastEntityID = this.ID,
                TargetPos = param.targetPos,
                TargetEntityID = param.targetentityid,
                EffectLv = param.effectlv,
                StayType = base.StayType,
                AttName = attName
            };
            UEAttackAction action = BelraVexRoot.UEAttackActionMan.AddAttackAction(param2);
            return action.GetHashCode();
        }

        /// <summary>
        /// Preloads only by name; unlike PlayAttackActionByName, it sets no caster, target or
        /// effect level.
        /// </summary>
        public void PreLoadAtt(string name)
        {
            UEAttackActionParam param = new UEAttackActionParam {
                AttName = "Effect&AttackAction&" + name
            };
            BelraVexRoot.UEAttackActionMan.PreLoad(param);
        }

        public bool PreLoadAction(string actionname)
        {
            return ((this.mModel != null) && this.mModel.ActionMan.PreLoad(actionname));
        }

        public bool PreLoadActionByBranch(int branch, LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
            return ((this.mModel != null) && this.mModel.ActionMan.PreLoadByBranch(branch, priority, staytype));
        }

        public bool QueueAction(UEActionParam param)
        {
            return ((this.mModel != null) && this.mModel.ActionMan.QueueAction(param));
        }

        public void ReflectDamage(bool enable = true)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.ReflectDamage,
                    Continued = true
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.ReflectDamage);
            }
        }

        public void RecoverChannelActionForce(UEACTIONLAYER layer)
        {
            if (this.mModel != null)
            {
                this.mModel.ActionMan.RecoverChannelActionForce(layer);
            }
        }

        public void RemoveAttackAction(int guid)
        {
            BelraVexRoot.UEAttackActionMan.RemoveAttackAction(guid);
        }

        public void RemoveAttacher(string hanger)
        {
            if (this.mModel != null)
            {
                this.mModel.RemoveAttacher(hanger);
            }
        }

        public void RemoveDefaultAttacher()
        {
            if (this.mModel != null)
            {
                this.mModel.RemoveDefaultAttacher();
            }
        }

        public void RemoveDefaultSkin()
        {
            if (this.mModel != null)
            {
                // Removes every skin type at once, matching SetDefaultSkin, which also uses
                // SkinModelType.All.
                this.mModel.RemoveSkin(SkinModelType.All);
            }
        }

        public void RemoveModelSkipFlag(UEMODEL_TYPE flag)
        {
            // Clears one bit and leaves the rest; for example, mask 0b0110 with flag value 1
            // becomes 0b0100.
            this.mModelSkipFlag &= ~(1 << ((int) flag));
        }

        public bool ResetActionAnimSpeed(string actionname, float speed)
        {
            if (this.mModel == null)
            {
                return false;
            }
            UEEntityAction action = this.mModel.ActionMan.GetAction(actionname);
            // False when there is no model, no action under that name, or when the action rejects
            // the new speed.
            return ((action != null) && action.ResetAnimSpeed(speed));
        }

        public bool SetDefaultAttacher()
        {
            if (this.mModel != null)
            {
                return this.mModel.SetDefaultAttacher();
            }
            return false;
        }

        public bool SetDefaultSkin()
        {
            if (this.mModel != null)
            {
                return this.mModel.SetDefaultSkin(SkinModelType.All);
            }
            return false;
        }

        public bool SetDynCovTransform(Matrix4x4 mat, uint id)
        {
            if ((this.Model != null) && (this.Model.ModelDynCov != null))
            {
                // Returns true once the transform is handed over; it does not report whether
                // SetTransform accepted the id.
                this.Model.ModelDynCov.SetTransform(mat, id);
                return true;
            }
            return false;
        }

        public void SetHideWeapon(bool hideWeapon)
        {
            if (this.Model != null)
            {
                this.Model.SetIsHideWeapon(hideWeapon);
            }
        }

        public override void SetRenderLayer(int layer, string excepthang = "")
        {
            // Applies the same layer and excepted hanger to the base entity first, then to the
            // model's renderers.
            base.SetRenderLayer(layer, excepthang);
            if (this.mModel != null)
            {
                this.mModel.SetRenderLayer(layer, excepthang);
            }
        }

        public bool SetModelSkin(string name)
        {
            if (this.mModel != null)
            {
                return this.mModel.SetModelSkin(name, SkinModelType.All);
            }
            return false;
        }

        public void Shield(bool enable = true)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.Shield,
                    Continued = true
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.Shield);
            }
        }

        internal override List<Renderer> GetActiveRenderer()
        {
            if (this.mModel != null)
            {
                // With a model loaded, its renderer list replaces the base entity's.
                return this.mModel.GetActiveRenderer();
            }
            return base.GetActiveRenderer();
        }

        internal override Vector3 GetEntityScale()
        {
            // Multiplies the entity scale by the model scale, which is 1 without a model; for
            // example, (2,2,2) with model scale 1.5 gives (3,3,3).
            return (this.mScale * this.ModelScale);
        }

        public override Transform GetTransform(string name)
        {
            // Returns null for every name until the resource status is OK.
            if (base.ResStatus != ResStatus.OK)
            {
                return null;
            }
            // An empty name with a model gives the model root; with a model any other name is a
            // bone lookup, and the base lookup is used only when there is no model.
            if (string.IsNullOrEmpty(name) && (this.mModel != null))
            {
                return this.mModel.ModelTransform;
            }
            if (this.mModel != null)
            {
                return this.mModel.GetSkeletonTransform(name);
            }
            return base.GetTransform(name);
        }

        public bool HasDefaultSkinInModel()
        {
            return ((this.mModel != null) && this.mModel.HasDefaultSkin);
        }

        internal override void OnDestroy()
        {
            base.OnDestroy();
            // Undoes the shadow caster registration that Update makes.
            UEShadowManager.GetInstance().RemoveShadowCaster(this);
        }

        public void StopAllChannelAction()
        {
            if (this.mModel != null)
            {
                this.mModel.ActionMan.StopAllChannelAction();
            }
        }

        public bool StopAnimation(string clipname)
        {
            return ((this.mAnimComp != null) && this.mAnimComp.StopAnimation(clipname));
        }

        public bool StopActionByName(string name)
        {
            return ((this.mModel != null) && this.mModel.ActionMan.StopActionByName(name));
        }

        public void StopChannelAction(UEACTIONLAYER layer)
        {
            if (this.mModel != null)
            {
                this.mModel.ActionMan.StopChannelAction(layer);
            }
        }

        public void StopChannelActionForce(UEACTIONLAYER layer)
        {
            if (this.mModel != null)
            {
                this.mModel.ActionMan.StopChannelActionForce(layer);
            }
        }

        public void StopChannelExceptDeath()
        {
            if (this.mModel != null)
            {
                this.mModel.ActionMan.StopChannelExceptDeath();
            }
        }

        internal override void Update()
        {
            base.Update();
            // Refreshed every frame before the shadow test and exposed through SqrDistToCamera.
            this.mSqrDistToCamera = (BelraVexRoot.UECamera.GetCameraPosition() - base.Position).sqrMagnitude;
            // 400 is 20 units squared; for example, a camera 15 units away gives 225, so a visible
            // entity with shadows enabled is registered.
            if (this.Visible && (this.HasShadow && (this.mSqrDistToCamera < 400f)))
            {
                UEShadowManager.GetInstance().AddShadowCaster(this);
            }
        }

        public void Transparent(bool enable = true, bool restart = false)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.Transparent,
                    Continued = true,
                    ReStart = restart
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.Transparent);
            }
        }

        public void TransparentAlpha(bool enable = true, bool restart = false, float alphaFactor = 1f)
        {
            if (enable)
            {
                TransparentOneMinusAlphaParam param = new TransparentOneMinusAlphaParam(this) {
                    MatType = UEMaterialType.TransparentOneMinusAlpha,
                    Continued = true,
                    ReStart = restart,
                    AlphaFactor = alphaFactor
                };
                // Builds the same parameter as TransparentOneMinusAlpha but hands it to SetMat
                // rather than SetMaterial.
                base.MaterialMan.SetMat(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.TransparentOneMinusAlpha);
            }
        }

        public void TransparentOneMinusAlpha(bool enable = true, bool restart = false, float alphaFactor = 1f)
        {
            if (enable)
            {
                TransparentOneMinusAlphaParam param = new TransparentOneMinusAlphaParam(this) {
                    MatType = UEMaterialType.TransparentOneMinusAlpha,
                    Continued = true,
                    ReStart = restart,
                    AlphaFactor = alphaFactor
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.TransparentOneMinusAlpha);
            }
        }

        public void Voilent(bool enable = true)
        {
            if (enable)
            {
                MaterialParam param = new MaterialParam(this) {
                    MatType = UEMaterialType.Voilent,
                    Continued = true,
                    ReStart = false
                };
                base.MaterialMan.SetMaterial(param);
            }
            else
            {
                base.MaterialMan.StopMaterial(UEMaterialType.Voilent);
            }
        }

        protected override void UpdateModelAABB()
        {
            base.UpdateModelAABB();
            // GetModelAABB writes into mAABB by reference; SetAABB runs only when it reports
            // success, otherwise the base bounds remain.
            if ((this.mModel != null) && this.mModel.GetModelAABB(ref this.mAABB))
            {
                base.SetAABB();
            }
        }

        /// <summary>
        /// Exposes mCanDetour, which is false until set.
        /// </summary>
        public bool ClientDetour
        {
            get
            {
                return this.mCanDetour;
            }
            set
            {
                this.mCanDetour = value;
            }
        }

        public UEEntityAnimationComponent AnimationComp
        {
            get
            {
                return this.mAnimComp;
            }
        }

        public UEActionMan ActionMan
        {
            get
            {
                // Null when no model is loaded, so callers must check before using it.
                return ((this.mModel == null) ? null : this.mModel.ActionMan);
            }
        }

        public string ModelPath
        {
            get
            {
                return this.mModelPath;
            }
            set
            {
                this.mModelPath = value;
            }
        }

        public UEModel Model
        {
            get
            {
                return this.mModel;
            }
            private set
            {
                this.mModel = value;
            }
        }

        public float ModelScale
        {
            get
            {
                // Falls back to 1 so GetEntityScale is just mScale when no model is loaded.
                if (this.Model == null)
                {
                    return 1f;
                }
                return this.Model.Scale;
            }
        }

        public bool HasShadow
        {
            get
            {
                return this.mHasShadow;
            }
            set
            {
                this.mHasShadow = value;
            }
        }

        public float SqrDistToCamera
        {
            get
            {
                return this.mSqrDistToCamera;
            }
            // Update overwrites this value every frame, so a value set here lasts only until the
            // next update.
            protected set
            {
                this.mSqrDistToCamera = value;
            }
        }
    }
}
