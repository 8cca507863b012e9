using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The engine scene: the entities in it (by id), updated each frame and loaded when they ask,
    /// the scene data of the map, and its collision.
    /// </summary>
    public class UEScene
    {
        Dictionary<long, UEEntity> mDicEntity = new Dictionary<long, UEEntity>();
        List<UEEntity> mLstUpdate = new List<UEEntity>();
        Dictionary<ScnDataType, Dictionary<uint, UEScnData>> mDicScnData = new Dictionary<ScnDataType, Dictionary<uint, UEScnData>>();

        public UEScene()
        {
            CollisioinMan = new UECollisionMan();
        }

        /// <summary>
        /// Told when a scene has been entered.
        /// </summary>
        public event Action OnEnterScene;

        public UECollisionMan CollisioinMan { get; private set; }

        /// <summary>
        /// Creates an actor in the scene; the caller sets its PathName and calls Load.
        /// </summary>
        public UEActorEntity AddActor(string name)
        {
            UEActorEntity entity = new UEActorEntity();
            mDicEntity.Add(entity.ID, entity);
            return entity;
        }

        public void DelEntity(UEEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            mDicEntity.Remove(entity.ID);
            entity.Destroy();
        }

        public UEEntity GetEntity(long id)
        {
            UEEntity entity;
            mDicEntity.TryGetValue(id, out entity);
            return entity;
        }

        /// <summary>
        /// Adds an effect at a place in the scene (or on the transform the parameter names).
        /// </summary>
        public static UEEffect AddSceneEffect(EffectParam param)
        {
            if (param == null || BelraVexRoot.EffectMan == null)
            {
                return null;
            }
            return BelraVexRoot.EffectMan.AddEffect(param, null);
        }

        /// <summary>
        /// Whether an actor can walk straight from one point to another.
        /// </summary>
        public bool CheckPass(UEActorEntity entity, Vector3 from, Vector3 to)
        {
            // Without the map's collision data nothing stands in the way.
            if (!CollisioinMan.HasSceneData)
            {
                return true;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// The scene data of one kind by id; null when the map has none of that kind.
        /// </summary>
        public Dictionary<uint, UEScnData> GetScnDataDict(ScnDataType type)
        {
            Dictionary<uint, UEScnData> dict;
            mDicScnData.TryGetValue(type, out dict);
            return dict;
        }

        /// <summary>
        /// A skill hit pushes the scenery around it.
        /// </summary>
        public void OnSkillAffectedEvent(UEScnSkillAffectedObjParam param)
        {
            UEScnSkillAffectedObjEventSender.OnEvent(param);
        }

        internal void EnterScene()
        {
            if (OnEnterScene != null)
            {
                OnEnterScene();
            }
        }

        /// <summary>
        /// Loads the entities waiting for their second Load call, then updates every entity.
        /// </summary>
        internal void Update()
        {
            mLstUpdate.Clear();
            mLstUpdate.AddRange(mDicEntity.Values);
            for (int i = 0; i < mLstUpdate.Count; i++)
            {
                UEEntity entity = mLstUpdate[i];
                if (entity.ResStatus == ResStatus.NONE
                    && (entity.LoadType == UEENTITY_LOAD_TYPE.LOADING || entity.LoadType == UEENTITY_LOAD_TYPE.LOADING_NO_WAITING))
                {
                    entity.Load();
                }
                entity.Update();
            }
        }

        internal void LateUpdate()
        {
            for (int i = 0; i < mLstUpdate.Count; i++)
            {
                mLstUpdate[i].LateUpdate();
            }
        }
    }
}
