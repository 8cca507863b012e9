using System;
using UnityEngine;
using BelraVex;

/// <summary>
/// A player model shown in a dialog (role preview, observed player, equipment preview), built from
/// a DemoPlayerInfo and not part of the world.
/// </summary>
public class UEDemoPlayer : UEObject
{
    // equipment slots shown; the weapon is slot 0
    public const int EQUIP_SLOT_COUNT = 1;

    public UEDemoPlayer(DemoPlayerInfo info)
    {
        Info = info;
        Equips = new uint[EQUIP_SLOT_COUNT];
        Equips[0] = info.weaponId;
    }

    public DemoPlayerInfo Info { get; private set; }
    public uint[] Equips { get; private set; }
    public UEActorEntity PlayerEntity { get; private set; }

    public bool Visible
    {
        get { return ObjTransform != null && ObjTransform.gameObject.activeSelf; }
        set
        {
            if (ObjTransform != null)
            {
                ObjTransform.gameObject.SetActive(value);
            }
        }
    }

    public void SetParent(Transform parent)
    {
        ObjTransform.parent = parent;
    }

    public bool IsResReady(UEMODEL_TYPE type)
    {
        // the skin and the attachment are parts of the body's model: ready once it has loaded
        return PlayerEntity != null && PlayerEntity.IsLoaded();
    }

    /// <summary>
    /// Every part of the model has loaded.
    /// </summary>
    public bool IsResComplete()
    {
        // the body carries the other parts: they are there once it has loaded
        return PlayerEntity != null && PlayerEntity.IsLoaded();
    }

    /// <summary>
    /// The preview wears the skin skinId from now on.
    /// </summary>
    public void SetNewSkin(uint skinId)
    {
        Info.skinId = skinId;
    }

    /// <summary>
    /// Plays the action on the model (after its current one when queue), clipTime seconds long at
    /// speed.
    /// </summary>
    public void PlayAction(UEPlayerDef.PLAYER_ACTION action, bool restart, bool queue, float clipTime, float speed)
    {
        string actname = PlayerEntity != null ? UEGlobal.GetActionNames().GetPlayerActionName((int)action) : null;
        if (string.IsNullOrEmpty(actname))
            return;

        UEActionParam param = new UEActionParam(actname);
        param.restart = restart;
        param.clipTime = clipTime;
        param.playSpeed = speed;
        UEObjectUtil.EntityPlayQueueAction(PlayerEntity, param, queue);
    }

    /// <summary>
    /// Plays a skill's action in the preview, aimed where att says.
    /// </summary>
    public void PlayPreviewSkillAction(string actName, bool restart, int time, SkillATTParam att)
    {
        if (PlayerEntity == null || string.IsNullOrEmpty(actName))
            return;

        UEActionParam param = new UEActionParam(actName);
        param.restart = restart;
        param.playTime = time;
        if (att != null)
        {
            param.targetPos = att.CastPos;
            param.targetentityid = att.Target != null ? att.Target.ID : 0;
        }
        PlayerEntity.PlayAttackActionByName(param);
    }
}
