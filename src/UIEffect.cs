/*
 * Holds a request to spawn a named effect under a bind transform. Create receives the loaded
 * resource, instantiates it as a child, configures its UIEffectSetting and depth, then fires the
 * callback. After that, SetVisible toggles the instance, Destory removes it, and IsLoadSuccess
 * reports whether an instance exists.
 */
using UnityEngine;

public class UIEffect
{
    public string Name;
    public Transform Bind;
    public object Param;
    protected Object mRes;
    protected GameObject mInstance;
    protected DelegateAddEffect mCallback;
    protected int depth;

    public UIEffect(string name, Transform bind, DelegateAddEffect callback, object param, int depth)
    {
        Name = name;
        Bind = bind;
        mCallback = callback;
        Param = param;
        this.depth = depth;
    }

    public void Create(Object res)
    {
        mRes = res;
        if( Bind != null && Bind.gameObject != null && mRes != null )
        {
            mInstance = UEMonoTools.CreateChild(Bind.gameObject, mRes as GameObject);
            UIEffectSetting setting = mInstance.GetComponent<UIEffectSetting>();
            // A prefab without a UIEffectSetting gets one added, with UseDepth turned off.
            if( setting == null )
            {
                setting = mInstance.AddComponent<UIEffectSetting>();
                setting.UseDepth = false;
            }
            if (setting != null)
            {
                setting.Init(Name);
                // A depth of -1 leaves the setting's own depth untouched; any other value, such as
                // 5, overrides it.
                if (depth != -1)
                {
                    setting.Depth = depth;
                }
                if( mCallback != null )
                {
                    mCallback(this);
                }
            }

            // Clears the trails so a freshly spawned instance starts with no leftover trail
            // points.
            TrailRenderer[] trails = mInstance.GetComponentsInChildren<TrailRenderer>(true);
            for(int i = 0; i< trails.Length; i++)
            {
                if (trails[i] != null)
                    trails[i].Clear();
            } 
        }
    }
    public void Destory()
    {
        if(mInstance != null)
        {
            UEMonoTools.Destroy(mInstance, false);
        }
    }

    public void SetVisible(bool yesOrNo)
    {
        // SetActive is called only when the state actually differs.
        if( mInstance != null && mInstance.activeSelf != yesOrNo)
        {
            mInstance.SetActive(yesOrNo);
        }
    }

    public bool IsLoadSuccess()
    {
        return (mInstance != null);
    }
}
