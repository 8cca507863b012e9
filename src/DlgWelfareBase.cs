/*
 * Base panel for one welfare activity. InitActivity stores the activity and fills its name,
 * titles, first description and background through OnInitActivity. It then registers
 * OnActivityInfoChanged, so each later info change reruns the same fill. Tick rewrites the second
 * to fifth descriptions on every tick, while the other widgets update only on init or on a change.
 * OnClose drops the callback and releases the background texture that was loaded under the same
 * name.
 */
using UnityEngine;

public class DlgWelfareBase : DlgPanel
{
    public UILabel ActivityName;
    public UILabel ActivityTitle1;
    public UILabel ActivityTitle2;
    public UILabel ActivityDesc1;
    public UILabel ActivityDesc2;
    public UILabel ActivityDesc3;
    public UILabel ActivityDesc4;
    public UILabel ActivityDesc5;
    public UISprite ActivityBg;
    public UITexture ActivityBgTexture;

    protected UEWelfareBase mWelfare;

    protected UEWelfareActivity mActivity;

    public void InitActivity(UEWelfareBase welfare)
    {
        // Assigned before the null check, so passing null clears the stored activity and registers
        // no callback.
        mWelfare = welfare;
        if(null==mWelfare)
        {
            return;
        }

        OnInitActivity();
        mWelfare.SetOnInfoChangeCallback(OnActivityInfoChanged);
    }

    protected virtual void OnInitActivity()
    {
        // Runs first so an override can recast mWelfare into mActivity before any label code reads
        // it.
        ChangeWelfareType();
        if(null!=mWelfare)
        {
        if(null!=ActivityName)
        {
            ActivityName.text = mWelfare.GetName();
        }
        if(null!=ActivityTitle1)
        {
            ActivityTitle1.text=mWelfare.GetTitle1();
        }
        if(null!=ActivityTitle2)
        {
            ActivityTitle2.text=mWelfare.GetTitle2();
        }
        if(null!=ActivityDesc1)
        {
            ActivityDesc1.text=mWelfare.GetDesc1();
        }
        if(null!=ActivityBg)
        {
            UEUITools.SetSpriteName(ActivityBg,GetWelfareBg());
        }
        // Loads only while the texture is empty, so reruns after an info change do not request the
        // asset again; the texture is set later by OnTextureLoaded.
        if(null!=ActivityBgTexture && null==ActivityBgTexture.mainTexture && !string.IsNullOrEmpty(GetWelfareBg()))
        {
            UEGlobal.GetUIAsset(GetWelfareBg(),OnTextureLoaded,false);
        }
        }
    }

    protected virtual void ChangeWelfareType()
    {
        mActivity = mWelfare as UEWelfareActivity;
    }

    protected virtual string GetWelfareBg()
    {
        if( null!= mWelfare )
        {
            return mWelfare.GetBgIcon(false);
        }
        return string.Empty;
    }

    public override void OnClose()
    {
        base.OnClose();
        if( null != mWelfare )
        {
            mWelfare.ClearInfoChangeCallBack();
        }

        // Releases with the same name and callback used to load it, then clears the texture so the
        // next InitActivity loads it again.
        if( null!= ActivityBgTexture && null != mWelfare && !string.IsNullOrEmpty(GetWelfareBg())  )
        {
            UEUITools.ReleaseAsset(GetWelfareBg(),OnTextureLoaded);
            ActivityBgTexture.mainTexture=null;
        }
    }

    private void OnTextureLoaded(string str,object obj)
    {
        // A failed load leaves the current texture as it is.
        if( null == obj )
        {
            return;
        }

        if( null != ActivityBgTexture )
        {
            ActivityBgTexture.mainTexture = obj as Texture;
        }
    }

    protected virtual void OnActivityInfoChanged()
    {
        OnInitActivity();
    }

    public UEWelfareBase GetActivity()
    {
        return mWelfare;
    }

    protected override void Tick()
    {
        base.Tick();
        RefreshTimeDesc();
    }

    protected void RefreshTimeDesc()
    {
        if(null!=mWelfare)
        {
            if(null!=ActivityDesc2)
            {
                ActivityDesc2.text = mWelfare.GetDesc2();
            }

            if(null!=ActivityDesc3)
            {
                ActivityDesc3.text=mWelfare.GetDesc3();
            }

            if(null!=ActivityDesc4)
            {
                ActivityDesc4.text=mWelfare.GetDesc4();
            }

            if(null!=ActivityDesc5)
            {
                ActivityDesc5.text = mWelfare.GetDesc5();
            }
        }
    }
}
