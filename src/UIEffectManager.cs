/*
 * Loads UI effect prefabs by resource name and creates UIEffect objects from them, sharing one
 * EffectRes per name. Requests that arrive before the asset loads wait in that EffectRes.
 * OnEffectLoaded creates them all and caches the asset, so later requests are created at once.
 * OnEffectDestory releases the asset through the resource manager when the entry holds no waiting
 * effects, then drops the entry either way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BelraVex;
public class UIEffectManager
{
    protected Dictionary<string, EffectRes> mEffectResDic;

    public UIEffectManager()
    {
        mEffectResDic = new Dictionary<string, EffectRes>();
    }

    public void AddEffect(string name, Transform bind, DelegateAddEffect callback, object param,int depth)
    {
        if (string.IsNullOrEmpty(name))
            return;

		// Names are given the prefab folder prefix, so "Fire" and "Effect&UI&Prefabs&Fire" share
		// one entry.
		if (!name.StartsWith ("Effect&UI&Prefabs&"))
			name = "Effect&UI&Prefabs&" + name;

        UIEffect effect = new UIEffect(name, bind, callback, param, depth);
        EffectRes res = null;
        mEffectResDic.TryGetValue(name, out res);
        // If the asset is already cached, the effect is created at once; otherwise it joins the
        // entry's wait list.
        if (res != null)
        {
            if (res.Res != null)
            {
                effect.Create(res.Res);
                return;
            }
        }
        else
        {
            res = new EffectRes();
            mEffectResDic.Add(name, res);
        }
        res.AddEffect(effect);
        // A load is requested for each waiting call. The first completion creates all waiting
        // effects and empties the list, so later completions find it empty and only reassign Res.
        GetResource(name, OnEffectLoaded);
    }
	
	private void OnEffectLoaded(string name, object res)
	{
        EffectRes er = null;
        if (mEffectResDic.TryGetValue(name, out er))
        {
            er.CreateAll(res as UnityEngine.Object);
        }
	}
	
	private void GetResource(string name,System.Action<string,object> callback)
	{
		// Without the resource manager, the asset comes from CommonUtility and the callback runs
		// before GetResource returns.
		if(BelraVexRoot.Root != null && BelraVexRoot.ResMgrImp != null)
		{
			BelraVexRoot.ResMgrImp.GetAsset(name, callback,
            		LOADPRIORITY.LOW, ASSET_STAY_TYPE.USE_LIFE,LOAD_ASYNC.ASYNC);
		}
		else
		{
            object obj = CommonUtility.GetAsset(name, false);
            if (callback != null)
				callback(name,obj);
		}
	}
    public void OnEffectDestory(string resName)
    {
        EffectRes res = null;
        if (mEffectResDic.TryGetValue(resName, out res))
        {
            if (res != null)
            {
                if (res.GetEffectCount() <= 0)
                {
                    if (BelraVexRoot.Root != null && BelraVexRoot.ResMgrImp != null)
                    {
                        BelraVexRoot.ResMgrImp.ReleaseAsset(resName, false);
                    }
                }
            }
            mEffectResDic.Remove(resName);
        }
    }
    public void Release()
    {
        if (mEffectResDic != null)
        {
            var temp = mEffectResDic.GetEnumerator();
            while (temp.MoveNext())
            {
                // Only waiting effects are dropped here; no asset is released.
                temp.Current.Value.Clear();
            }
            mEffectResDic.Clear();
        }
    }

    public class EffectRes
    {
        public UnityEngine.Object Res;
        List<UIEffect> mEffects;
        public EffectRes()
        {
            mEffects = new List<UIEffect>();
        }

        public void AddEffect(UIEffect effect)
        {
            if (mEffects != null)
                mEffects.Add(effect);
        }
        public void Clear()
        {
            if (mEffects != null)
                mEffects.Clear();
        }

        public void CreateAll(UnityEngine.Object res)
        {
            if (mEffects != null)
            {
                // Res is set before creating, so later AddEffect calls for this name use the
                // cached asset directly.
                Res = res;
                for (int i = 0; i < mEffects.Count; i++)
                {
                    mEffects[i].Create(res);
                }
                Clear();
            }
        }

        public int GetEffectCount()
        {
            if (mEffects != null)
                return mEffects.Count;
            return 0;
        }
    }
}
