/*
 * Panel that pages through server progress stages one at a time with previous and next buttons,
 * bounded by 0 and mMaxStage. mCurStage is the player's actual server stage and mCurSelectStage is
 * the page being viewed. UpdateStageInfo shows only the ServerStages node at the selected index,
 * in the current-stage style when the two are equal.
 */
using UnityEngine;
using System;

using DataElement = DataMan.DataElement;
using DataTable = DataMan.DataTable;

public class DlgServerLevel : DlgPanel
{
    [Serializable]
    public class ServerStageNode
    {
        public GameObject Root;
        public GameObject CurStageRoot;
        public GameObject NoCurStageRoot;

        /// <summary>
        /// Activates the node and switches between its current and non-current children. Tween 10
        /// plays only for the current stage.
        /// </summary>
        public void Show(bool isCurStage)
        {
            if (Root != null)
            {
                Root.SetActive(true);
            }

            if (NoCurStageRoot != null)
            {
                NoCurStageRoot.SetActive(!isCurStage);
            }

            if (CurStageRoot != null)
            {
                CurStageRoot.SetActive(isCurStage);

                if (isCurStage)
                {
                    UEUITools.PlayTween(CurStageRoot, 10, true);
                }
            }
        }

        public void Hide()
        {
            if (Root != null)
            {
                Root.SetActive(false);
            }
        }
    }

    public ServerStageNode[] ServerStages;
    public DlgButton PreBtn;
    public DlgButton NextBtn;

    private int mCurStage;
    private int mMaxStage;
    private int mCurSelectStage;

    public override void OnInit()
    {
        base.OnInit();

        if (PreBtn != null)
        {
            PreBtn.SetOnClickCallback(OnPreBtnClick);
        }

        if (NextBtn != null)
        {
            NextBtn.SetOnClickCallback(OnNextBtnClick);
        }

        UEHostPlayer hostPlayer = UEGlobal.GetHostPlayer();

        if (hostPlayer != null && ServerStages != null)
        {
            // Without a host player or stage nodes, mCurStage keeps its default of 0.
            mCurStage = hostPlayer.ServerStage;
        }

        ServerProgressConfig progressConfig = UEDataUtil.GetServerProgressConfig();

        if (progressConfig != null)
        {
            for (int i = 0; i < progressConfig.progress.Length; i++)
            {
                // mMaxStage is the index just before the first entry with top_n 0. Example: top_n
                // values 5, 10, 0 give i = 2 and mMaxStage 1. If the first entry is 0, it becomes
                // -1 and the next button stays disabled. With no zero entry, the earlier value is
                // kept.
                if (progressConfig.progress[i].top_n == 0)
                {
                    mMaxStage = i - 1;

                    break;
                }
            }
        }

        mCurSelectStage = mCurStage;

        UpdateStageInfo();
    }

    private void UpdateStageInfo()
    {
        if (PreBtn != null)
        {
            // Enable and gray state are set as a pair so the buttons match the bounds that the
            // click handlers enforce.
            PreBtn.SetEnable(mCurSelectStage != 0, true);
            PreBtn.SetGray(mCurSelectStage == 0);
        }

        if (NextBtn != null)
        {
            NextBtn.SetEnable(mCurSelectStage < mMaxStage, true);
            NextBtn.SetGray(mCurSelectStage >= mMaxStage);
        }

        if (ServerStages != null)
        {
            for (int i = 0; i < ServerStages.Length; i++)
            {
                if (ServerStages[i] != null)
                {
                    // Every node except the selected one is hidden; a selected index beyond the
                    // array shows none.
                    if (i != mCurSelectStage)
                    {
                        ServerStages[i].Hide();

                        continue;
                    }

                    ServerStages[i].Show(mCurSelectStage == mCurStage);
                }
            }
        }
    }

    private void OnPreBtnClick()
    {
        // Same lower bound as the disabled previous button, so a stray click cannot go below stage
        // 0.
        if (mCurSelectStage > 0)
        {
            mCurSelectStage--;

            UpdateStageInfo();
        }
    }

    private void OnNextBtnClick()
    {
        // Same upper bound as the next button, so paging never passes mMaxStage.
        if (mCurSelectStage < mMaxStage)
        {
            mCurSelectStage++;

            UpdateStageInfo();
        }
    }
}
