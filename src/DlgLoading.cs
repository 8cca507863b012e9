/*
 * Loading screen whose background image is chosen and loaded ahead of time through static fields
 * shared by all instances. PreloadLoadTexture picks a weighted random image index for the player's
 * level, releases the old texture if the index differs, and requests the new one; OnTextureLoaded
 * stores the result. OnShow applies the cached texture and, using that index's loading row, shows
 * either the level requirement and name or a random tip. OnClose notifies the host player of
 * entering the world and preloads the next image. Tick handles the delayed close set up by
 * DelayClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class DlgLoading : DlgPanel {

    /// <summary>
    /// The image index is appended to this path, so index 3 requests the path followed by "3".
    /// </summary>
    private static string LOADING_TEXTURE_PATH = "Interface&Atlas&Textures&Texture_Loading&Theme";
    private const int TEXTURE_NUM = 5;
    private static Texture msCurTexture = null;
    /// <summary>
    /// -1 means no image has been chosen yet.
    /// </summary>
    private static int msCurTexIndex = -1;
    private static List<UIDataLoading> mUIData = null;
    private static List<UIDataLoadingWeight> mLoadWeight = null;
    private static Dictionary<int, List<string>> mLoadTip = null;

    // 加载界面
    public UITexture LoadingTexture = null;
    public UILabel Lv = null;
    public UILabel Name = null;
    public GameObject LowLvShow = null;

    public UILabel Tip = null;    

    public Transform EffectRoot;
    /// <summary>
    /// 特效路径 资源包父节点
    /// </summary>
    public string EffectPath;
    public override void OnInit()
    {
        base.OnInit();
        if (EffectRoot != null && !string.IsNullOrEmpty(EffectPath))
        {
            // The effect is attached once, at init, under EffectRoot.
            UEGlobal.AddUIEffect(EffectPath, EffectRoot, null, null, -1);
        }
    }
    public override void OnShow()
    {
        base.OnShow();

        DlgJoystick jtick = UEGlobal.GetUIMan().GetDialog<DlgJoystick>();
        if (jtick != null)
        {
            jtick.ResetJoystick();
        }

        if (LoadingTexture != null && msCurTexture != null)
        {
            LoadingTexture.mainTexture = msCurTexture;
        }

        if (mUIData != null && msCurTexIndex >= 0 && msCurTexIndex < mUIData.Count
            && mUIData[msCurTexIndex] != null && Lv != null && Name != null && Tip != null)
        {  
            int iLevel = UEGlobal.GetHostPlayerLevel();
            // Level 0 falls back to the selected role's level from the game run.
            if (iLevel == 0)
            {
                SyraTixRun gameRun = UEGlobal.GetGameRun();
                if (gameRun != null && gameRun.SelRoleInfo != null)
                {
                    iLevel = gameRun.SelRoleInfo.level;
                }                
            }

            // For example, if the row requires level 30 and the player is 20, the low-level block
            // shows 30 and the name, and the tip is hidden.
            if (iLevel < mUIData[msCurTexIndex].level)
            {
                LowLvShow.SetActive(true);
                Tip.gameObject.SetActive(false);
                Lv.text = mUIData[msCurTexIndex].level.ToString();
                Name.text = mUIData[msCurTexIndex].name;
            }
            else
            {
                LowLvShow.SetActive(false);
                Tip.gameObject.SetActive(true);
                if (mLoadTip != null && mLoadTip.ContainsKey(msCurTexIndex))
                {
                    // The integer Random.Range excludes its upper bound, so idx stays within the
                    // tip list.
                    int idx = UnityEngine.Random.Range(0, mLoadTip[msCurTexIndex].Count);
                    Tip.text = mLoadTip[msCurTexIndex][idx];
                }
            }            
        }
    }

    /// <summary>
    /// 经过几秒关闭面板（过程动画有些需要多几秒显示）
    /// </summary>
    private bool mDelayClose = false;
    private float mDelaySecond = 0;
    public void DelayClose(float delayTime)
    {
        mDelayClose = true;
        mDelaySecond = delayTime;
    }

    protected override void Tick()
    {
        base.Tick();

        if (mDelayClose)
        {
            // DelayClose(2) closes about two seconds later; ResetDelayClose stops the countdown.
            mDelaySecond -= Time.deltaTime;
            if (mDelaySecond < 0)
            {
                Close();
            }
        }        
    }

    public void ResetDelayClose()
    {
        mDelayClose = false;
    }

    public override void OnClose()
    {
        base.OnClose();
        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();
        if (hostPlayer != null)
        {
            // OnEnterWorld is called on every close of this panel.
            hostPlayer.OnEnterWorld();
        }

        if (LoadingTexture != null)
        {
            // Only the UI reference is dropped; the static msCurTexture still holds the texture
            // for the next show.
            LoadingTexture.mainTexture = null;
        }

        PreloadLoadTexture();
    }

    /// <summary>
    /// The loading and tip tables are fetched once and then cached in the statics.
    /// </summary>
    public static void PreloadLoadTexture()
    {
        //先取得数据库
        if (mUIData == null)
        {
            mUIData = UIDataUtil.GetLstLoading();
        }
        if (mLoadTip == null)
        {
            mLoadTip = UIDataUtil.GetLstLoadingTip();
        }

        int idx = GetImgIndexByWeightRandom();

        bool bLoad = true;
        if (msCurTexture != null)//当前有图
        {
            if (msCurTexIndex == idx)
            {//要载的图与现有图相同，不应先卸载，优化体验效果
                bLoad = false;
            }
            else
            {
                msCurTexture = null;
                // The release uses msCurTexIndex before it is updated, so this must come before
                // the new index is stored.
                UEUITools.ReleaseAsset(LOADING_TEXTURE_PATH + msCurTexIndex, OnTextureLoaded);
            }
        }

        // load新图
        if (bLoad)
        {
            UEGlobal.GetUIAsset(LOADING_TEXTURE_PATH + idx, OnTextureLoaded);
            // The index is recorded at request time. Until the callback delivers the texture,
            // msCurTexture stays null and OnShow leaves the texture unset.
            msCurTexIndex = idx;
        }
    }

    static void OnTextureLoaded(string str, object obj)
    {        
        // A null result is ignored, leaving msCurTexture null.
        if (obj == null)
        {
            return;
        }

        msCurTexture = obj as Texture;
    }

    public static string GetCurTexturePath()
    {
        return LOADING_TEXTURE_PATH + msCurTexIndex;
    }

    public static int GetImgIndexByWeightRandom()
    {
        if (mLoadWeight == null)
        {
            mLoadWeight = UIDataUtil.GetLstLoadingWeight();            
        }

        int level = UEGlobal.GetHostPlayerLevel();
        if (level == 0)
        {
            SyraTixRun gameRun = UEGlobal.GetGameRun();
            if (gameRun != null && gameRun.SelRoleInfo != null)
            {
                level = gameRun.SelRoleInfo.level;
            }
        }

        // Level 0 after both lookups is treated as 1, which selects weight row 0.
        if (level == 0)
        {
            level = 1;
        }

        // Row index is level - 1; a level beyond the table, or a null row, returns image 0.
        if (level <= mLoadWeight.Count && mLoadWeight[level - 1] != null)
        {   
            List<int> weight = new List<int>();
            weight.Add(mLoadWeight[level-1].ImgWeight0);
            weight.Add(mLoadWeight[level-1].ImgWeight1);
            weight.Add(mLoadWeight[level-1].ImgWeight2);
            weight.Add(mLoadWeight[level-1].ImgWeight3);
            weight.Add(mLoadWeight[level-1].ImgWeight4);
            weight.Add(mLoadWeight[level-1].ImgWeight5);
            weight.Add(mLoadWeight[level-1].ImgWeight6);
            weight.Add(mLoadWeight[level-1].ImgWeight7);
            weight.Add(mLoadWeight[level-1].ImgWeight8);
            weight.Add(mLoadWeight[level-1].ImgWeight9);

            int iSumWeight = 0;
            for (int i = 0; i < weight.Count; ++i)
            {
                iSumWeight += weight[i];
            }

            // Weighted pick over ten buckets. With weights 2, 0, 3 and the rest 0, the sum is 5: a
            // draw of 0 or 1 returns 0, and 2 to 4 returns 2. A zero weight is never picked. If
            // the sum is 0, Random.Range returns 0, no bucket matches, and the result is 0.
            int iRandom = Random.Range(0, iSumWeight);
            int iStart = 0;
            for (int i = 0; i < weight.Count; ++i)
            {
                if (iStart <= iRandom && iRandom < iStart + weight[i])
                {
                    return i;
                }
                iStart += weight[i];
            }
        }

        return 0;
    }
 
}
