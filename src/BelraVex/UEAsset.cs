/*
 * Wraps one loaded resource with a reference count and a list of waiting callbacks, and decides
 * when it may be dropped from memory. The resource comes in either directly as an object or later
 * through SetAsset, which turns .mod and .att data into parsed model or attack-action objects.
 * Callers take references through GetAsset or CallBack and give them back with
 * ReleaseAssetReference. When the count reaches zero the current Time.time is stored, and
 * CanRelease allows removal once AssetReleaseDelayTime seconds have passed, unless the stay type
 * or a forced release decides otherwise. AssetCallBack carries the fields of one load request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace BelraVex
{
    //包括实例化以后的资源，最后一个引用计数为0后，设置保留时间
    public class UEAsset
    {
        /// <summary>
        /// Seconds of Time.time that an unreferenced asset is kept before a non-forced CanRelease
        /// lets it go.
        /// </summary>
        public const int AssetReleaseDelayTime = 180;
        int mReference = 0;
        object mAsset = null;   //直接传进来的asset
        /// <summary>
        /// Time.time at which SetTime last saw the count at zero, or -1 while referenced. Example:
        /// if the count drops to zero at Time.time 100, a non-forced CanRelease returns true from
        /// 280 on.
        /// </summary>
        float FreeTime = 0;
        UEBundle mBundle = null;

        /// <summary>
        /// Callers waiting for the asset; CallBack calls each one once and then empties the list.
        /// </summary>
        List<Action<string, object>> mLstCallback = new List<Action<string, object>>();
        //bundle,prefab
        internal UEAsset(string name, UEBundle bundle)
        {
            // The asset stays null here until SetAsset is called; LoadTime uses real time since
            // startup, not the scaled Time.time that FreeTime uses.
            AssetName = name;
            mBundle = bundle;
            LoadTime = Time.realtimeSinceStartup;
        }

        internal UEAsset(string name, UnityEngine.Object obj)
        {
            AssetName = name;
            SetAsset(obj);
        }

        internal float LoadTime
        {
            get;
            set;
        }

        internal string AssetName
        {
            get;
            set;
        }

        internal object Asset
        {
            get { return mAsset; }
        }   

        internal int Reference
        {
            get { return mReference; }
            set
            {
                // Assigning the count through this setter also restamps FreeTime, unlike the
                // direct increments in CallBack and GetAsset.
                mReference = value;
                SetTime();
            }
        }

        //内存驻留类型
        internal ASSET_STAY_TYPE AssetStayType
        {
            get;
            private set;
        }

        internal bool SetAsset(UnityEngine.Object obj)
        {
            // On a parse failure the asset is left null and false is returned, so callers can tell
            // a broken .mod or .att file from a plain object.
            if (AssetName.EndsWith(".mod"))
            {
                UEModel model = new UEModel();
                if (!model.LoadDataFromBytes(AssetName, obj))
                {
                    mAsset = null;
                    return false;
                }
                mAsset = model;
            }
            else if (AssetName.EndsWith(".att"))
            {
                UEAttackActionParam param = new UEAttackActionParam();
                UEAttackAction action = new UEAttackAction(param);
                if (!action.LoadDataFromBytes(AssetName, obj))
                {
                    mAsset = null;
                    return false;
                }
                mAsset = action;
            }
            else
            {
                mAsset = obj;
            }
            return true;
        }

        internal string GetBundleName()
        {
            if (mBundle != null)
            {
                return mBundle.BundleName;
            }
            return string.Empty;
        }

        internal void SetStayType(ASSET_STAY_TYPE type)
        {
            // The stay type can only move to a larger enum value, so a request for a shorter stay
            // never weakens an earlier, longer one.
            if (type > AssetStayType)
            {
                AssetStayType = type;
            }
        }

        internal void AddCallBack(Action<string, object> callback)
        {
            if (callback == null)
                return;
            // Duplicate delegates are skipped, so a caller registered twice is still called once.
            if (!mLstCallback.Contains(callback))
            {
                mLstCallback.Add(callback);
            }
        }

        internal void DelCallBack(Action<string, object> callback)
        {
            if (callback == null)
                return;
            mLstCallback.Remove(callback);
        }

        internal void CallBack()
        {
            for (int i = 0; i < mLstCallback.Count; i++)
            {
                // Each waiting caller gets its own reference, counted before its callback runs.
                // The list is cleared afterwards so no caller is called twice.
                mReference++;
                mLstCallback[i](AssetName, mAsset);
            }
            mLstCallback.Clear();
        }

        //资源直接使用
        internal object GetAsset(bool hasSet=false)
        {
            // Passing hasSet as true returns the asset without taking a reference, for a caller
            // that already holds one.
            if(!hasSet) mReference++;
            return mAsset;
        }

        internal void ReleaseAssetReference()
        {
            // ReleaseAssetReference leaves the count of a GAME_LIFE asset unchanged.
            if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
                return;

            // The count is clamped at zero, so extra releases cannot push it negative.
            if (mReference > 0) mReference--;
            SetTime();
        }

        void SetTime()
        {
            if (mReference <= 0)
            {
                FreeTime = Time.time;
            }
            else
            {
                FreeTime = -1;
            }
        }
        //是否要从内存中删除
        internal bool CanRelease(bool force, RESOURCE_LOADING_LEVEL level)
        {
            // 永驻类型不删除
            if (level == RESOURCE_LOADING_LEVEL.SLOW)
            {
                if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
                {
                    return false;
                }
            }
            else
            {
                if (level == RESOURCE_LOADING_LEVEL.NORMAL)
                {
                    // Which stay types are kept depends on the loading level: NORMAL also keeps
                    // GAME_LIEF_HIGH_PERFORMANCE, while SLOW and every other level keep only
                    // GAME_LIFE.
                    if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE
                        || AssetStayType == ASSET_STAY_TYPE.GAME_LIEF_HIGH_PERFORMANCE)
                    {
                        return false;
                    }
                }
                else
                {
                    if (AssetStayType == ASSET_STAY_TYPE.GAME_LIFE)
                    {
                        return false;
                    }
                }
            }
            

            //强行删除
            if (force)
            {
                // A forced release drops SCENE_LIEF assets even while they are referenced; other
                // types still need a zero count but skip the delay.
                if (AssetStayType == ASSET_STAY_TYPE.SCENE_LIEF)
                {
                    return true;
                }

                return mReference <= 0;
            }


            //删除时间已到
            return (mReference <= 0 && (Time.time - FreeTime) >= AssetReleaseDelayTime);
        }

        internal void Release()
        {
            // Release also drops the bundle link and the waiting callbacks; ReleaseAsset below
            // clears only the asset and the count.
            mBundle = null;
            mAsset = null;
            mLstCallback.Clear();
            mReference = 0;
        }

        internal void ReleaseRequest()
        {
            
        }

        internal void ReleaseAsset()
        {
            mAsset = null;
            mReference = 0;
        }

        internal static void UnLoadUnUsedAssets()
        {
            // Asks Unity to unload every loaded asset that is no longer referenced, not only this
            // one.
            UnityEngine.Resources.UnloadUnusedAssets();
        }
    }

    //回调列表
    public class AssetCallBack
    {
        /// <summary>
        /// Fields of one load request: the asset name, the callback that receives it, how long it
        /// stays, and how and in what order it loads.
        /// </summary>
        public string AssetName;
        public Action<string, object> Callback;
        public Action SceneCallBack;
        //下载后的处理
        public ASSET_STAY_TYPE StayType;
        //同步异步
        public LOAD_ASYNC AsyncType;     
        //优先级
        public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;

        public void ReleaseCallBack(Action<string, object> callback)
        {
            if (callback == null)
                return;
            // Removes one registration of that delegate from the combined callback.
            Callback -= callback;
        }
    }
}
