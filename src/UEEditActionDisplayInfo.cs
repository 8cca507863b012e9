/*
 * During OnGUI, draws the current action local time as a yellow label at the top left of the
 * screen, but only when Action is set.
 */
using UnityEngine;
using BelraVex;

public class UEEditActionDisplayInfo : MonoBehaviour {
    public bool Show = false;
    public UELogicActionBar Action = null;
    public virtual void Update()
    {     

    }

    public virtual void OnGUI()
    {
        if (Action == null)
            return;

        string actionTimeString = "当前动作播放时间:" + Action.GetActionLocalTime();

        GUI.color = new Color(1, 1, 0);
        GUI.Label(new Rect(0, 5, 300, 50), actionTimeString);

    }

}
