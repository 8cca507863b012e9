using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// A grass object of the scene that skill hits can bend (merged by UEScnGrassCombineMan).
    /// </summary>
    public class UEScnGrass
    {
        GameObject mObj;

        public UEScnGrass(GameObject obj)
        {
            mObj = obj;
        }

        public bool IsActive()
        {
            return mObj != null && mObj.activeSelf;
        }

        public void SetActive(bool active)
        {
            if (mObj != null)
            {
                mObj.SetActive(active);
            }
        }

        public Material GetGrassMaterial()
        {
            Renderer render = mObj != null ? mObj.GetComponent<Renderer>() : null;
            return render != null ? render.sharedMaterial : null;
        }

        /// <summary>
        /// Whether the grass stands within radius of center on the ground plane.
        /// </summary>
        public bool IsInRange(Vector3 center, float radius)
        {
            if (mObj == null)
            {
                return false;
            }
            return UEMathUtil.SqrMagnitudeH(mObj.transform.position - center) <= radius * radius;
        }

        /// <summary>
        /// Fills a combine entry with the grass mesh placed in the world.
        /// </summary>
        public void CombineGrassMesh(ref CombineInstance instance)
        {
            MeshFilter filter = mObj != null ? mObj.GetComponent<MeshFilter>() : null;
            if (filter == null)
            {
                return;
            }
            instance.mesh = filter.sharedMesh;
            instance.transform = mObj.transform.localToWorldMatrix;
        }
    }
}
