// Stands in for the Unity engine: renderers, meshes and mesh filters (they keep what is set on them; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] mSharedMaterials = new Material[0];
        bool mInstanced;

        public bool enabled { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public int lightmapIndex { get; set; } = -1;

        // Nothing is rendered by the stand-in, so no renderer is ever visible.
        public bool isVisible { get { return false; } }

        // Nothing is drawn, so a renderer covers no space: its bounds are its position.
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return mSharedMaterials.Length > 0 ? mSharedMaterials[0] : null; }
            set
            {
                if (mSharedMaterials.Length == 0) mSharedMaterials = new Material[1];
                mSharedMaterials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mSharedMaterials.Clone(); }
            set { mSharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }

        // As Unity: the first access makes the renderer's own copies of its materials.
        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return sharedMaterials;
            }
            set
            {
                sharedMaterials = value;
                mInstanced = true;
            }
        }

        void Instance()
        {
            if (mInstanced) return;
            mInstanced = true;
            for (int i = 0; i < mSharedMaterials.Length; i++)
            {
                Material m = mSharedMaterials[i];
                if (m == null) continue;
                Material copy = new Material(m);
                copy.name = m.name + " (Instance)";
                mSharedMaterials[i] = copy;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        // No trail points are recorded here, so there is nothing to clear.
        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[0];

        public int positionCount
        {
            get { return mPositions.Length; }
            set { Array.Resize(ref mPositions, Math.Max(0, value)); }
        }

        /// <summary>
        /// An index outside positionCount throws IndexOutOfRangeException from the array here,
        /// whereas Unity logs an error and does not throw.
        /// </summary>
        public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
    }

    // Keeps the vertices and triangles that combining meshes joins.
    public class Mesh : Object
    {
        Vector3[] mVertices = new Vector3[0];
        int[] mTriangles = new int[0];

        public Mesh() { name = ""; }

        public int vertexCount { get { return mVertices.Length; } }

        public void Clear()
        {
            mVertices = new Vector3[0];
            mTriangles = new int[0];
        }

        internal override Object CloneObject()
        {
            Mesh copy = (Mesh)base.CloneObject();
            copy.mVertices = (Vector3[])mVertices.Clone();
            copy.mTriangles = (int[])mTriangles.Clone();
            return copy;
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

        // Joins the meshes' vertices (moved by their matrices) and triangles.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<int> tris = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int baseIndex = verts.Count;
                foreach (Vector3 v in ci.mesh.mVertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                foreach (int t in ci.mesh.mTriangles) tris.Add(t + baseIndex);
            }
            mVertices = verts.ToArray();
            mTriangles = tris.ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class MeshFilter : Component
    {
        Mesh mMesh;
        bool mInstanced;

        public Mesh sharedMesh
        {
            get { return mMesh; }
            set
            {
                mMesh = value;
                mInstanced = false;
            }
        }

        // As Unity: the first access makes the filter's own copy of its mesh.
        public Mesh mesh
        {
            get
            {
                if (!mInstanced)
                {
                    mInstanced = true;
                    if (mMesh == null) mMesh = new Mesh();
                    else mMesh = (Mesh)mMesh.CloneObject();
                }
                return mMesh;
            }
            set
            {
                mMesh = value;
                mInstanced = true;
            }
        }
    }
}
