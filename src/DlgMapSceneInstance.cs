/*
 * A clickable scene entry on the world map. Init wires the click handler and creates the refresh
 * counter, so Tick does nothing until Init has run. Tick adds up frame time and periodically
 * rewrites the occupation label from UEGlobal. A click checks that the scene change is allowed and
 * asks for confirmation. JumpMap then checks again, sends the transport command and closes DlgMap.
 * SetName also stores MapName, which the confirmation text uses.
 */
using UnityEngine;


public class DlgMapSceneInstance : DlgBase
{
    public UISprite _sp;

    public UILabel _nameLabel;

    public UILabel _OccupationLabel;


    public Vector3 TransPostion;

    public int SceneId;

    public int NeedLv;

    public string MapName;

    //地图世界分线上占领信息刷新器
    private UECounter mCntFreshInfo;
    public const uint FRESH_DELTA_TIME = 2000;


    public void SetName(string str)
    {
        _nameLabel.text = str;
        MapName = str;
    }
    
    public void Init()
    {
        DlgButton btn = gameObject.GetComponent<DlgButton>();
        if (btn != null)
        {
            btn.SetOnClickCallback(OnClickWorldMap);
        }

        //初始化计数器
        mCntFreshInfo = new UECounter();
        mCntFreshInfo.period = FRESH_DELTA_TIME;
        mCntFreshInfo.Reset();
    }

    protected override void Tick()
    {
        base.Tick();
        if (mCntFreshInfo != null)
        {
            // Converts seconds to whole milliseconds, truncating: a 0.016 s frame adds 16.
            int intDelta = (int)(Time.deltaTime * 1000.0f);
            mCntFreshInfo.IncCounter((uint)intDelta);

            //条件判断
            if (mCntFreshInfo.counter > 500)
            {
                RefreshOccupationInfo();
                mCntFreshInfo.Reset(false);
            }
        }

    }
    //刷新地图占领信息
    private void RefreshOccupationInfo()
    {        
        if (_OccupationLabel != null)
        {
            bool bOccupation = false;
            string strOccupationInfo = System.String.Empty;
            strOccupationInfo = UEGlobal.GetOccupationLeagueName(SceneId);
            bOccupation = !System.String.IsNullOrEmpty(strOccupationInfo);

            if (bOccupation)
            {
                _OccupationLabel.text = strOccupationInfo;
            }
            else
            {
                // The label is blanked when no league name comes back for this scene.
                _OccupationLabel.text = System.String.Empty;
            }
        }        
    }

    private void OnClickWorldMap()
    {
        if (!UEGlobal.CheckChangeScene(SceneId))
        {
            return;
        }

        string text = string.Format(UEGlobal.GetString("JUMP_MAP_MSG"), MapName);
        string title = UEGlobal.GetString("JUMP_MAP_TITLE");

        // SceneId is handed to the message box as info1, which is how JumpMap learns which scene
        // to use.
        UEGlobal.PopupMsgBox(DlgMsgBox.MB_STYLE.YES_NO, text, title, JumpMap, SceneId);
    }

    void JumpMap(DlgMsgBox.MB_BUTTON whichBtn, object info1 = null, object info2 = null, object info3 = null)
    {
        if (whichBtn == DlgMsgBox.MB_BUTTON.OK)
        {
            // The unboxing cast to int matches the int SceneId that was boxed when the box opened.
            int sceneid = (int)info1;

            // The scene check runs again at confirmation time, not only when the box was opened.
            if (!UEGlobal.CheckChangeScene(sceneid))
            {
                return;
            }
            //TransPortSend
            UEC2SCmd.UEGSC2STransport(sceneid, 0);

            UEGlobal.GetUIMan().CloseDialog<DlgMap>();
        }
    }


}
