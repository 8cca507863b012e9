/*
 * Loads the prefab at EffectPath asynchronously when Start runs. It instantiates the prefab as a
 * child at the local origin with no rotation and sets it to layer 9 through
 * SyraTixObjectUtil.SetLayer. OnDestroy destroys that instance, then either cancels the pending
 * callback or releases the asset.
 */
using System.Reflection;
using UnityEngine;
using BelraVex;

[ObfuscationAttribute(Exclude = true)]
public class UEWeaponEffectConfig : MonoBehaviour
{
    [SerializeField]
    public string EffectPath;

    private GameObject mCCObj = null;
    private bool mDestroy = false;
	// Use this for initialization
	void Start()
    {
        if (string.IsNullOrEmpty(EffectPath))
        {
            return;
        }

        BelraVexRoot.ResMgr.GetAsset(EffectPath, OnLoadEffect, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
    }

    void OnDestroy()
    {
        // This is set first so that a load finishing later is dropped in
        // OnLoadEffect.
        mDestroy = true;
        if (null != mCCObj)
        {
            GameObject.Destroy(mCCObj);
        }
        if (null != BelraVexRoot.ResMgr && !string.IsNullOrEmpty(EffectPath))
        {
            // The asset is released only when the callback could not be removed and an instance
            // exists. On the failure paths, OnLoadEffect has already released it and mCCObj is
            // null, so it is not released twice.
            if (false == BelraVexRoot.ResMgr.ReleaseAssetCallback(EffectPath, OnLoadEffect) && null != mCCObj)
            {
                BelraVexRoot.ResMgr.ReleaseAsset(EffectPath, false);
            }
        }
    }

    private void OnLoadEffect(string name, object obj)
    {
        if (mDestroy)
            return;

        GameObject effect = obj as GameObject;
        if (null == effect)
        {
            // A failed cast or a failed instantiation releases the asset at once, because no
            // instance will hold it.
            BelraVexRoot.ResMgr.ReleaseAsset(EffectPath, false);
            return;
        }

        mCCObj = GameObject.Instantiate(effect) as GameObject;
        if (null == mCCObj)
        {
            BelraVexRoot.ResMgr.ReleaseAsset(EffectPath, false);
            return;
        }

        SyraTixObjectUtil.SetLayer(mCCObj, 9, false);
        mCCObj.transform.parent = gameObject.transform;
        mCCObj.transform.localPosition = Vector3.zero;
        mCCObj.transform.localRotation = Quaternion.identity;
    }
}
