/*
 * Locks and unlocks buttons on UI panels from unlock configuration entries. GetInstance creates
 * the singleton and hooks StaticUnlock to DlgChild.CallOnShow, so every panel that is shown is
 * checked. InitData groups the configuration by dialog name, and until it runs, checks do nothing
 * and GetUnLockInfo cannot be used. For each entry, CheckLock finds the button by path under the
 * panel, then either locks it with the configured lock type and a click callback that shows the
 * entry's tip, or unlocks it, depending on UEGlobal.IsLimited. The parameterless CheckLock applies
 * this to every panel currently shown.
 */
using UnityEngine;
using System.Collections.Generic;
using BelraVex;

//UI第一轮解锁管理
public class UIUnlockMan
{
    private static UIUnlockMan mInstance;

    // dlgname-data
    private Dictionary<string, List<UIDataUnLock>> mDataDic;


    private UIUnlockMan()
    {
    }

    public static UIUnlockMan GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new UIUnlockMan();
            //DlgLoading CallOnShow会检测锁
            DlgChild.CallOnShow -= StaticUnlock;
            // Removing before adding keeps the handler registered only once.
            DlgChild.CallOnShow += StaticUnlock;
        }

        return mInstance;
    }

    static void StaticUnlock(DlgChild child)
    {
        if (child != null && child.IsPanel())
        {
            // Uses mInstance, which is always set before this handler is registered.
            mInstance.CheckLock(child as DlgPanel);
        }
    }


    //读取解锁配置文件
    public void InitData()
    {
        mDataDic = new Dictionary<string, List<UIDataUnLock>>();
        List<UIDataUnLock> dataList = UIDataUtil.GetLstUnLock();

        for (int i = 0; i < dataList.Count; i++)
        {
            List<UIDataUnLock> tmpList;

            // Entries with the same dlgName keep their configuration order within the list.
            if (mDataDic.ContainsKey(dataList[i].dlgName))
            {
                mDataDic.TryGetValue(dataList[i].dlgName, out tmpList);
                tmpList.Add(dataList[i]);
            }
            else
            {
                tmpList = new List<UIDataUnLock>();
                tmpList.Add(dataList[i]);
                mDataDic.Add(dataList[i].dlgName, tmpList);
            }
        }
    }

    //获取窗口数据
    public List<UIDataUnLock> GetUnLockInfo(string dlgName)
    {
        List<UIDataUnLock> ret;
        // Returns null for an unknown dialog name.
        mDataDic.TryGetValue(dlgName, out ret);
        return ret;
    }

    //检测解锁
    public void CheckLock()
    {
        var panelList = UEGlobal.GetUIMan().GetAllShownPanels();
        for (int i = 0; i < panelList.Count; i++)
        {
            CheckLock(panelList[i]);
        }
    }

    public void CheckLock(DlgPanel dlgPanel)
    {
        if (dlgPanel == null)
        {
            return;
        }

        List<UIDataUnLock> unlockData = GetUnlockData(dlgPanel);
        if (unlockData != null)
        {
            UIDataUnLock eachData = null;
            for (int i = 0; i < unlockData.Count; i++)
            {
                eachData = unlockData[i];
                // Bad entries are logged and skipped, and the rest of the panel's entries are
                // still applied.
                if (eachData == null)
                {
                    UELogMan.LogError("UnLock.xml Error, eachData == null");
                    continue;
                }

                if (string.IsNullOrEmpty(eachData.btnPath))
                {
                    UELogMan.LogWarning("UnLock.xml Error, eachData.btnPath == null");
                    continue;
                }

                // btnPath is relative to the panel's transform and may contain a slash-separated
                // child path.
                Transform tn = dlgPanel.transform.Find(eachData.btnPath);

                if (tn == null)
                {
                    UELogMan.LogError("UnLock.xml Error, cannot find path : " + eachData.GetFullName());
                    continue;
                }

                DlgButton dlgBtn = tn.GetComponent<DlgButton>();
                if (dlgBtn == null)
                {
                    UELogMan.LogError("UnLock.xml Error,the object is not a button, path : " + eachData.GetFullName());
                    continue;
                }

                bool isLock = UEGlobal.IsLimited(eachData.limitId);
                if (isLock)
                {                    
                    dlgBtn.LockClick(true, (DlgButton.LockType)eachData.lockType);
                    // The entry is passed as callback data so the handler can show that entry's
                    // errorTip.
                    dlgBtn.SetOnClickLockCallback(OnClickLockHandler, eachData);
                }
                else
                {
                    // Buttons are unlocked explicitly, so a limit that no longer applies is lifted
                    // on the next check.
                    dlgBtn.UnlockClick(false);
                }
            }
        }
    }

    private List<UIDataUnLock> GetUnlockData(DlgChild child)
    {
        if (mDataDic == null)
        {
            return null;
        }

        if (child == null || child.ObjName == null)
        {
            return null;
        }

        List<UIDataUnLock> ret;
        // Panels are matched by ObjName against the configured dlgName.
        mDataDic.TryGetValue(child.ObjName, out ret);
        if (ret == null)
        {
            return null;
        }

        return ret;
    }


    private static void OnClickLockHandler(object data)
    {
        UIDataUnLock dataTmp = data as UIDataUnLock;
        if (dataTmp != null)
        {
            UEGlobal.ShowNotify(dataTmp.errorTip, DlgTipMan.MessageType.ERROR, false);
        }
    }
}
