using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shown while the host uses a piece of furniture: the button that ends the use, and for a piece
/// that restores vitality (InteractEvent.ADD_VITAL) the vitality mark, which plays when vitality
/// comes.
/// </summary>
public class DlgFurnitureExit : DlgPanel
{
    public DlgButton ExitBtn;
    public GameObject AddVitalNode;
    public UITweener AddVitalTween;


    public override void OnInit()
    {
        base.OnInit();
        if (ExitBtn != null)
        {
            ExitBtn.SetOnClickCallback(OnExitClick);
        }
    }

    public void SetEventType(FURNITURE_CONFIG.InteractEvent type)
    {
        if (AddVitalNode != null)
        {
            AddVitalNode.SetActive(type == FURNITURE_CONFIG.InteractEvent.ADD_VITAL);
        }
    }

    public void PlayAddVitalAction()
    {
        if (AddVitalNode != null)
        {
            AddVitalNode.SetActive(true);
        }
        if (AddVitalTween != null)
        {
            AddVitalTween.ResetToBeginning();
            AddVitalTween.PlayForward();
        }
    }

    // the server ends the use; the host leaves the piece on its answer
    private void OnExitClick()
    {
        UEC2SCmd.HomeInteractionEnd();
    }
}
