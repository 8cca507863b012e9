using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// What an effect to add needs: its asset name, where it goes (a position and rotation, or a
    /// bind transform it may follow), and how it loads and stays.
    /// </summary>
    public class EffectParam
    {
        public string Name;
        public Vector3 Position;
        public Quaternion Rotation = Quaternion.identity;
        public Transform BindTransform;
        public bool FollowBindPoint;
        public EffectLV EffectLv;
        public ASSET_STAY_TYPE StayType = ASSET_STAY_TYPE.USE_LIFE;
        public LOADPRIORITY Priority = LOADPRIORITY.NORMAL;
        // whether the effect is freed by itself when it ends
        public bool CanRelease = true;

        /// <summary>
        /// Drops the references the parameter holds.
        /// </summary>
        public void Destroy()
        {
            BindTransform = null;
            Name = null;
        }
    }
}
