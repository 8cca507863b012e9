/*
 * One ranking row for a home. It shows the absolute ranking value and the house type name looked
 * up from the home config, and remembers the home template id and world id so that the visit
 * button can navigate there and close every panel.
 */
using System;
using GNET;
using GNET.Rpcdata;
using UnityEngine;

public class DlgRankHomePointCell : DlgRankCell
{
    public UILabel houseType;        //房屋类型文本
    public UILabel value;            //家美度
    public DlgButton visit_Btn;

    private uint homeTid = 0;
    private int worldId = 0;

    public override void Init(TopItem data, int rank)
    {
        base.Init(data, rank);
        if (value != null)
        {
            // The absolute value is shown, so -350 displays as "350".
            value.text = Math.Abs(data.value).ToString();
        }

        // show1 and show2 are kept as the home template id and world id, which OnVisitBtnClick
        // passes to NavToHome.
        homeTid = (uint)data.show1;
        worldId = (int)data.show2;

        DATA_TYPE dataType;
        HOME_CONFIG config = UEGlobal.GetDataMan().GetData(homeTid, ID_SPACE.ID_SPACE_CONFIG, out dataType) as HOME_CONFIG;

        if(houseType != null)
        {
            // When no HOME_CONFIG is found, the label keeps its previous text.
            if(config != null)
                houseType.text = UEGlobal.GetDataMan().GetTextByID((uint)config.house_id_name);
        }
        if (visit_Btn != null)
        {
            // The handler reads the fields at click time, so it uses the values from the latest
            // Init.
            visit_Btn.SetOnClickCallback(OnVisitBtnClick);
        }
    }

    private void OnVisitBtnClick()
    {
        UEHomeLandMan homeMan = UEGlobal.GetHomelandMan();
        if (homeMan != null)
        {
            homeMan.NavToHome(homeTid, worldId);
            DlgPanel.CloseAll();
        }
    }
}
