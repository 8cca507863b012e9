/*
 * Keeps up to MaxInfoCount pooled resource entries for one name, each wrapped by the parent pool's
 * CreateInfo. Pop hands out the first idle entry that still has an object and marks it busy.
 * ReleaseRes finds an entry by hash code, marks it idle and restarts its DestroyTime. Update ticks
 * every non-busy entry and drops the ones whose time is used up and whose status is DEL.
 * OnLeaveScene trims idle entries and OnDestroy releases them all; Update, OnLeaveScene and
 * DestroyResInfo never remove an entry while it is busy.
 */
using System;
using System.Collections.Generic;
using BelraVex;
namespace BelraVex
{
    public class UEPoolResMap
    {
        public string Name { get; set; }
        protected UEPool _Parent;
        /// <summary>
        /// A per-instance cap: once Count reaches it, Push refuses new entries.
        /// </summary>
        public int MaxInfoCount = 20;
        protected List<UEPoolResInfo> _ListPool = new List<UEPoolResInfo>();
        protected RES_POOL_PRIORITY _Priority = RES_POOL_PRIORITY.LOW;
        /// <summary>
        /// A static field, so one value is shared by every map. OnLeaveScene keeps one fewer than
        /// this many idle entries.
        /// </summary>
        public static int MaxStayCount = 5;
        public UEPoolResMap(string name, UEPool parent)
        {
            this.Name = name;
            this._Parent = parent;
        }
        //优先级 决定gc时释不释放
        public RES_POOL_PRIORITY Priority
        {
            set { this._Priority = value; }
            get { return this._Priority; }
        }
        public int Count
        {
            get { return this._ListPool.Count; }
        }
        public bool Push(string name, System.Object res)
        {
            // The name is only checked for being non-empty; entries are not stored or matched by
            // it.
            if (string.IsNullOrEmpty(name) || res == null) return false;
            // When the map is full, no info is created and the caller still owns res.
            if (this.Count >= MaxInfoCount)
            {
                return false;
            }
            UEPoolResInfo resInfo = _Parent.CreateInfo(res);
            this._ListPool.Add(resInfo);
            return true;
        }
        public System.Object Pop(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                UELogMan.LogWarning(" Name Is NULL or Empty :pool ", LoggerFile.LF_DEFAULT);
                return null;
            }
            for (int i = 0; i < this._ListPool.Count; ++i)
            {
                // Returns the first entry in list order that is idle and still holds an object.
                // The name plays no part in the choice.
                if (this._ListPool[i].Status == PoolObjStatus.IDLE && this._ListPool[i].ResObj != null)
                {
                    this._ListPool[i].Status = PoolObjStatus.BUSY;
                    return this._ListPool[i].ResObj;
                }
            }          
            return null;
        }
        public bool ReleaseRes(string name, long hashcode)
        {
            if (string.IsNullOrEmpty(name)) return false;
            // GetResInfo matches on hash code whatever the status, so an entry that is already
            // idle is simply reset again.
            UEPoolResInfo resInfo = this.GetResInfo(hashcode);
            if (resInfo != null)
            {
                resInfo.Status = PoolObjStatus.IDLE;
                // Restarts the countdown that Update spends down before the entry can be dropped.
                resInfo.DestroyTime = UEPoolResInfo.MAXLEFTTIME;
                return true;
            }
            return false;
        }
        public void Update()
        {
            // Walks backward so that RemoveAt does not shift an entry that has not been visited
            // yet.
            for (int i = (this._ListPool.Count - 1); i >= 0; i--)
            {
                if (this._ListPool[i].Status == PoolObjStatus.BUSY) continue;
                this._ListPool[i].Update();
                if (this._ListPool[i].DestroyTime <= 0.0f
                    && this._ListPool[i].Status == PoolObjStatus.DEL)
                {
                    this._ListPool.RemoveAt(i);
                }
            }
        }

        public void OnDestroy()
        {
            for (int i = 0; i < this._ListPool.Count; ++i)
            {
                this._ListPool[i].Release();
            }
            this._ListPool.Clear();
        }
        public void OnLeaveScene()
        {
            int nStayResCount = 0;
            // Counts non-busy entries from the end and releases each one once the counter reaches
            // MaxStayCount. With the default of 5 and 7 idle entries, the last four stay and the
            // three nearer the front are released.
            for (int i = (this._ListPool.Count - 1); i >= 0; i--)
            {
                if (this._ListPool[i].Status == PoolObjStatus.BUSY) 
                    continue;

                nStayResCount++;
                if (nStayResCount >= MaxStayCount)
                {
                    this._ListPool[i].Release();
                    this._ListPool.RemoveAt(i);
                }
            }
            
            
        }
        public void DestroyResInfo(long id)
        {
            // Busy entries are skipped even when their id matches. After the first match is
            // removed, the loop stops.
            for (int i = 0; i < this._ListPool.Count; ++i)
            {
                if (this._ListPool[i].Status == PoolObjStatus.BUSY)
                    continue;
                if (this._ListPool[i].HashCode == id)
                {
                    this._ListPool[i].Release();
                    this._ListPool.RemoveAt(i);
                    break;
                }
            }
        }
        /// <summary>
        /// A linear scan that returns the first entry with this hash code, or null if none matches.
        /// </summary>
        public UEPoolResInfo GetResInfo(long id)
        {
            for (int i = 0; i < this._ListPool.Count; ++i)
            {
                if (this._ListPool[i].HashCode == id)
                {
                    return this._ListPool[i];
                }
            }
            return null;
        }
    }
}
