/*
 * Handles a skill hit on grass. Active grass inside the hit radius is grouped by material, and
 * each group's meshes are merged into one new object with its own copy of the material; the
 * original grass is hidden. Update raises the copy's "_power" toward the event's power for
 * _showTime seconds, then lowers it. At zero, Update destroys the merged object, shows the grass
 * again and drops the holder. An event whose holders are all gone leaves the dictionary. UnLoad
 * destroys every merged object without re-showing the grass.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;

namespace BelraVex
{
    public class UEScnGrassCombineMan
    {
        /// <summary>
        /// This is a struct, so any copy taken from a list must be written back for its changes to
        /// last.
        /// </summary>
        public struct CombineGrassHolder
        {
            public Mesh CombineMesh;
            public GameObject CombineGrassObj;
            public Material CombineMaterial;
            public List<UEScnGrass> CombineGrassList;

            /// <summary>
            /// StartTime is set by Create from Time.time and marks the start of the rising phase.
            /// IsIncrease selects rising or falling, and CurPow is the value before clamping.
            /// </summary>
            public float StartTime;
            public bool IsIncrease;
            public float CurPow;

            public CombineGrassHolder(List<UEScnGrass> grassLst)
            {
                CombineGrassList = grassLst;
                CombineMesh = null;
                CombineGrassObj = null;
                CombineMaterial = null;

                StartTime = 0.0f;
                IsIncrease = false;
                CurPow = 0.0f;
            }

            /// <summary>
            /// The meshes are merged first. If that returns null (any grass is null) or mat is
            /// null, the method returns false before any GameObject is made.
            /// </summary>
            public bool Create(Material mat)
            {
                CombineMesh = CombineGrassMesh(CombineGrassList);
                if (CombineMesh == null || null == mat)
                {
                    return false;
                }

                CombineGrassObj = SyraTixObjectUtil.NewGameObject();
                CombineGrassObj.name = "CombineGrass";

                MeshFilter filter = CombineGrassObj.AddComponent<MeshFilter>();
                filter.mesh = CombineMesh;
                MeshRenderer meshRenderer = CombineGrassObj.AddComponent<MeshRenderer>();
                meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                meshRenderer.receiveShadows = false;

                // Each holder gets its own material copy, so setting _power on it does not change
                // the shared material that other grass still uses.
                CombineMaterial = new Material(mat);
                meshRenderer.sharedMaterial = CombineMaterial;

                StartTime = Time.time;
                IsIncrease = true;

                return true;
            }

            /// <summary>
            /// Every part is null-checked, so a holder that was only partly built can still be
            /// destroyed.
            /// </summary>
            public void Destroy()
            {
                if (null != CombineMaterial)
                {
                    SyraTixObjectUtil.Destroy(CombineMaterial);
                }
                if (null != CombineMesh)
                {
                    SyraTixObjectUtil.Destroy(CombineMesh);
                }
                if (null != CombineGrassObj)
                {
                    SyraTixObjectUtil.Destroy(CombineGrassObj);
                }
            }
        }

        /// <summary>
        /// The key is the event parameter object. It has no Equals override, so keys compare by
        /// reference, and Add throws if the same instance is passed to OnEvent twice with grass
        /// affected both times.
        /// </summary>
        Dictionary<UEScnSkillAffectedObjParam, List<CombineGrassHolder>> mAffectedGrassDic
            = new Dictionary<UEScnSkillAffectedObjParam, List<CombineGrassHolder>>();
        /// <summary>
        /// A scratch map from material to affected grass. It is cleared and refilled on each
        /// OnEvent.
        /// </summary>
        Dictionary<Material, List<UEScnGrass>> mTempAffectedGrassDic = new Dictionary<Material, List<UEScnGrass>>();

        /// <summary>
        /// With event power 5: rising at 10 per second reaches 5 after 0.5 s and holds there until
        /// 1.5 s. Falling at 5 per second then hits zero about 1 s later.
        /// </summary>
        float _showTime = 1.5f;
        float _increaseSpeed = 10.0f;
        float _decreaseSpeed = 5.0f;

        /// <summary>
        /// Keys to remove are gathered here because the dictionary cannot change while it is being
        /// enumerated.
        /// </summary>
        List<UEScnSkillAffectedObjParam> mTempParamLst = new List<UEScnSkillAffectedObjParam>();

        public UEScnGrassCombineMan()
        {

        }

        public void UnLoad()
        {
            mTempAffectedGrassDic.Clear();
            mTempParamLst.Clear();

            if (mAffectedGrassDic.Count == 0)
            {
                return;
            }
            var affectedGrassEnumerator = mAffectedGrassDic.GetEnumerator();
            while (affectedGrassEnumerator.MoveNext())
            {
                var listCombineGrassHolder = affectedGrassEnumerator.Current.Value;
                for (int i = 0; i < listCombineGrassHolder.Count; ++i)
                {
                    listCombineGrassHolder[i].Destroy();
                }
            }
            mAffectedGrassDic.Clear();
        }

        public void Update()
        {
            if (mAffectedGrassDic.Count > 0)
            {
                mTempParamLst.Clear();

                var affectedGrassEnumerator = mAffectedGrassDic.GetEnumerator();
                while (affectedGrassEnumerator.MoveNext())
                {
                    var key = affectedGrassEnumerator.Current.Key;
                    var listCombineGrassHolder = affectedGrassEnumerator.Current.Value;
                    for (int i = 0; i < listCombineGrassHolder.Count; ++i)
                    {
                        var combineGrassHolder = listCombineGrassHolder[i];

                        if (combineGrassHolder.IsIncrease)
                        {
                            combineGrassHolder.CurPow += _increaseSpeed * Time.deltaTime;
                            // The rise stops at the event's own power.
                            if (combineGrassHolder.CurPow > key.power)
                            {
                                combineGrassHolder.CurPow = key.power;
                            }

                            // The switch to falling depends only on elapsed time, even if CurPow
                            // never reached the event's power.
                            if (Time.time - combineGrassHolder.StartTime >= _showTime)
                            {
                                combineGrassHolder.IsIncrease = false;
                            }
                        }
                        else
                        {
                            combineGrassHolder.CurPow -= _decreaseSpeed * Time.deltaTime;
                        }
                        // The value sent to the shader stays within 0 to 10, even when the event
                        // power is larger or CurPow has gone negative.
                        float power = Mathf.Clamp(combineGrassHolder.CurPow, 0.0f, 10.0f);
                        combineGrassHolder.CombineMaterial.SetFloat("_power", power);

                        // The merged object is removed only after its rise is over. Decrementing i
                        // keeps the next holder, now shifted into this index, from being skipped.
                        if (!combineGrassHolder.IsIncrease && combineGrassHolder.CurPow <= 0.0f)
                        {
                            combineGrassHolder.Destroy();

                            SetActiveGrassList(combineGrassHolder.CombineGrassList, true);

                            listCombineGrassHolder.RemoveAt(i);
                            --i;
                        }
                        else
                        {
                            // Writes the changed struct copy back into the list.
                            listCombineGrassHolder[i] = combineGrassHolder;
                        }
                    }

                    if (listCombineGrassHolder.Count <= 0)
                    {
                        mTempParamLst.Add(key);
                    }

                }

                if (mTempParamLst.Count > 0)
                {
                    for (int i = 0; i < mTempParamLst.Count; ++i)
                    {
                        mAffectedGrassDic.Remove(mTempParamLst[i]);
                    }
                    mTempParamLst.Clear();
                }

            }
        }

        public void OnEvent(UEScnSkillAffectedObjParam param, List<UEScnGrass> scnGrassList)
        {
            // Nothing happens for a null or empty grass list.
            if (null == scnGrassList || scnGrassList.Count == 0)
                return;

            mTempAffectedGrassDic.Clear();

            for (int i = 0; i < scnGrassList.Count; ++i)
            {
                var grass = scnGrassList[i];
                // Only grass that is currently active and within the event radius is grouped.
                if (grass.IsActive() && grass.IsInRange(param.centerPos, param.effectRadius))
                {
                    var mat = grass.GetGrassMaterial();
                    if (mTempAffectedGrassDic.ContainsKey(mat))
                    {
                        mTempAffectedGrassDic[mat].Add(grass);
                    }
                    else
                    {
                        List<UEScnGrass> grassLst = new List<UEScnGrass>();
                        grassLst.Add(grass);
                        mTempAffectedGrassDic.Add(mat, grassLst);
                    }
                }
            }

            if (mTempAffectedGrassDic.Count == 0)
            {
                return;
            }

            // 合并草模块
            List<CombineGrassHolder> combineGrassHolderLst = new List<CombineGrassHolder>();
            var affectedGrassEnumerator = mTempAffectedGrassDic.GetEnumerator();
            while (affectedGrassEnumerator.MoveNext())
            {
                CombineGrassHolder combineGrassHolder = new CombineGrassHolder(affectedGrassEnumerator.Current.Value);
                if (combineGrassHolder.Create(affectedGrassEnumerator.Current.Key))
                {
                    // Grass is hidden only when its merged object was created, so a failed group
                    // stays visible.
                    SetActiveGrassList(affectedGrassEnumerator.Current.Value, false);
                    combineGrassHolderLst.Add(combineGrassHolder);
                }
            }

            // If no group could be merged, nothing is stored for this event.
            if (combineGrassHolderLst.Count == 0)
            {
                return;
            }

            mAffectedGrassDic.Add(param, combineGrassHolderLst);
        }

        static void SetActiveGrassList(List<UEScnGrass> grassList, bool isActive)
        {
            for (int i = 0; i < grassList.Count; ++i)
            {
                var grass = grassList[i];
                grass.SetActive(isActive);
            }
        }

        /// <summary>
        /// Any null entry makes the whole merge return null. Otherwise each grass fills its own
        /// CombineInstance slot and all are merged into one mesh.
        /// </summary>
        static Mesh CombineGrassMesh(List<UEScnGrass> grassList)
        {
            Mesh mesh = new Mesh();

            CombineInstance[] combineInstances = new CombineInstance[grassList.Count];
            for (int i = 0; i < grassList.Count; ++i)
            {
                var grass = grassList[i];
                if (grass == null)
                {
                    return null;
                }
                
                grass.CombineGrassMesh(ref combineInstances[i]);
            }

            mesh.CombineMeshes(combineInstances);
            return mesh;
        }

    }
}
