using System.Collections.Generic;
using UnityEngine;
using BelraVex;

/// <summary>
/// Helpers for world objects: ordering them by distance to the host, and playing an action on an
/// object's model.
/// </summary>
public static class UEObjectUtil
{
    /// <summary>
    /// Orders world objects nearest the host first; what is not a world object goes last.
    /// </summary>
    public class ObjDistanceCompare : IComparer<object>
    {
        public enum DistanceType
        {
            DISTANCE_TO_HOST = 0,   // in space
            DISTANCE_TO_HOST_H,     // on the ground plane
        }

        public DistanceType disType = DistanceType.DISTANCE_TO_HOST;

        public int Compare(object a, object b)
        {
            return GetDist(a).CompareTo(GetDist(b));
        }

        private float GetDist(object o)
        {
            UEObject obj = o as UEObject;
            UEHostPlayer host = UEGlobal.GetHostPlayer();
            if (obj == null || host == null)
                return float.MaxValue;

            Vector3 d = obj.GetPos() - host.GetPos();
            if (disType == DistanceType.DISTANCE_TO_HOST_H)
            {
                d.y = 0f;
            }
            return d.sqrMagnitude;
        }
    }

    public static ObjDistanceCompare objDistanceComparer = new ObjDistanceCompare();

    /// <summary>
    /// Sorts the count entries of arr from start.
    /// </summary>
    public static void QuickSort(object[] arr, IComparer<object> comparer, int start, int count)
    {
        if (arr == null || count <= 1)
            return;

        System.Array.Sort(arr, start, count, comparer);
    }

    /// <summary>
    /// Plays the action on the model now, or after its current one when queue.
    /// </summary>
    public static bool EntityPlayQueueAction(UEActorEntity entity, UEActionParam param, bool queue = false)
    {
        if (entity == null || param == null)
            return false;

        return queue ? entity.QueueAction(param) : entity.PlayAction(param);
    }
}
