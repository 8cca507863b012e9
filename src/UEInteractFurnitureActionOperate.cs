using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interaction of a furniture piece with the host (sit, lie ...): its hang points with the
/// actions of the piece and of the player (FURNITURE_CONFIG.interation_infos).
/// </summary>
public class UEInteractFurnitureActionOperate
{
    /// <summary>One hang point: begin, loop and end actions of the piece and of the player.</summary>
    public class FURNITTURE_HANG_POINT_INTERACT
    {
        public int beginning_operation;
        public int circular_operation;
        public int ending_operation;
        public int circular_sound;
        public int personal_beginning_operation;
        public int personal_circular_operation;
        public int personal_ending_operation;
        public int end_face_to;

        /// <summary>Direction (horizontal) from the player's ride point to the player: where the player turns.</summary>
        public Vector3 GetHangRoteDir(Transform center, Transform player)
        {
            Vector3 dir = player.position - center.position;
            dir.y = 0f;
            if (dir.sqrMagnitude < 1e-6f)
            {
                return player.forward;
            }
            return dir.normalized;
        }
    }

    private UEHomeFurnitureObjBase mFurniture;
    private List<FURNITTURE_HANG_POINT_INTERACT> mHangs = new List<FURNITTURE_HANG_POINT_INTERACT>();

    public UEInteractFurnitureActionOperate(UEHomeFurnitureObjBase furniture, FURNITURE_CONFIG config)
    {
        mFurniture = furniture;
        int num = Math.Min(config.interaction_number, config.interation_infos.Length);
        for (int i = 0; i < num; i++)
        {
            FURNITURE_CONFIG.HH_INTERACT info = config.interation_infos[i];
            if (info == null)
            {
                continue;
            }
            mHangs.Add(new FURNITTURE_HANG_POINT_INTERACT
            {
                beginning_operation = info.beginning_operation,
                circular_operation = info.circular_operation,
                ending_operation = info.ending_operation,
                circular_sound = info.circular_sound,
                personal_beginning_operation = info.personal_beginning_operation,
                personal_circular_operation = info.personal_circular_operation,
                personal_ending_operation = info.personal_ending_operation,
                end_face_to = info.end_face_to,
            });
        }
    }

    public FURNITTURE_HANG_POINT_INTERACT GetFurnitureHang(int index)
    {
        return index >= 0 && index < mHangs.Count ? mHangs[index] : null;
    }

    public int GetHangCount()
    {
        return mHangs.Count;
    }

    /// <summary>The host asks the server to use this piece at its first hang point (INTERACTION_RE answers).</summary>
    public void RequestInteration()
    {
        if (mFurniture == null || mHangs.Count == 0)
            return;
        UEC2SCmd.HomeInteraction(mFurniture.MID, 0, UEGlobal.GetHostPlayerID());
    }
}
