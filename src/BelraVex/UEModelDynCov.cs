using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The convex collision shapes a model carries, moved with it.
    /// </summary>
    public class UEModelDynCov
    {
        UEDynCollideData mCollide;

        public UEDynCollideData GetCollide()
        {
            return mCollide;
        }

        public void SetTransform(Matrix4x4 mat, uint id)
        {
            throw new System.NotImplementedException();
        }
    }
}
