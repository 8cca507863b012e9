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
        public bool castShadows
        {
            get { return shadowCastingMode != Rendering.ShadowCastingMode.Off; }
            set { shadowCastingMode = value ? Rendering.ShadowCastingMode.On : Rendering.ShadowCastingMode.Off; }
        }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool useLightProbes { get; set; }

        // Nothing is rendered by the stand-in, so no renderer is ever visible.
        public bool isVisible { get { return false; } }

        public virtual Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                if (mf != null && mf.sharedMesh != null)
                {
                    Bounds local = mf.sharedMesh.bounds;
                    Bounds b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
                    Vector3 e = local.extents;
                    for (int i = 0; i < 8; i++)
                    {
                        Vector3 c = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                        b.Encapsulate(transform.TransformPoint(local.center + c));
                    }
                    return b;
                }
                return new Bounds(transform.position, Vector3.zero);
            }
        }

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
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }

        public void BakeMesh(Mesh mesh)
        {
            if (sharedMesh != null) mesh.CopyFrom(sharedMesh);
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool autodestruct { get; set; }

        public void Clear() { }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return mPositions.Length; }
            set { Array.Resize(ref mPositions, Math.Max(0, value)); }
        }

        public int numPositions { get { return positionCount; } set { positionCount = value; } }

        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
        public Vector3 GetPosition(int index) { return mPositions[index]; }
        public void SetPositions(Vector3[] positions) { mPositions = (Vector3[])positions.Clone(); }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class Mesh : Object
    {
        Vector3[] mVertices = new Vector3[0];
        int[][] mSubMeshes = { new int[0] };

        public Mesh() { name = ""; }

        public Vector3[] vertices { get { return (Vector3[])mVertices.Clone(); } set { mVertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; } }
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector4[] tangents { get; set; } = new Vector4[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector2[] uv2 { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Color32[] colors32 { get; set; } = new Color32[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return mVertices.Length; } }

        public int subMeshCount
        {
            get { return mSubMeshes.Length; }
            set
            {
                int[][] n = new int[Math.Max(1, value)][];
                for (int i = 0; i < n.Length; i++) n[i] = i < mSubMeshes.Length ? mSubMeshes[i] : new int[0];
                mSubMeshes = n;
            }
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] s in mSubMeshes) all.AddRange(s);
                return all.ToArray();
            }
            set { mSubMeshes = new[] { value != null ? (int[])value.Clone() : new int[0] }; }
        }

        public int[] GetTriangles(int submesh) { return (int[])mSubMeshes[submesh].Clone(); }
        public void SetTriangles(int[] tris, int submesh) { mSubMeshes[submesh] = (int[])tris.Clone(); }
        public int[] GetIndices(int submesh) { return GetTriangles(submesh); }

        public void Clear() { Clear(true); }

        public void Clear(bool keepVertexLayout)
        {
            mVertices = new Vector3[0];
            mSubMeshes = new[] { new int[0] };
            normals = new Vector3[0];
            tangents = new Vector4[0];
            uv = new Vector2[0];
            uv2 = new Vector2[0];
            colors = new Color[0];
            colors32 = new Color32[0];
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (mVertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(mVertices[0], Vector3.zero);
            foreach (Vector3 v in mVertices) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals() { normals = new Vector3[mVertices.Length]; }
        public void MarkDynamic() { }
        public void UploadMeshData(bool markNoLogerReadable) { }

        internal void CopyFrom(Mesh m)
        {
            mVertices = (Vector3[])m.mVertices.Clone();
            mSubMeshes = new int[m.mSubMeshes.Length][];
            for (int i = 0; i < mSubMeshes.Length; i++) mSubMeshes[i] = (int[])m.mSubMeshes[i].Clone();
            normals = m.normals;
            uv = m.uv;
            uv2 = m.uv2;
            colors = m.colors;
            colors32 = m.colors32;
            bounds = m.bounds;
        }

        internal override Object CloneObject()
        {
            Mesh copy = (Mesh)base.CloneObject();
            copy.CopyFrom(this);
            return copy;
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

        // Joins the meshes' vertices (moved by their matrices) and triangles.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<Vector2> uvs = new List<Vector2>();
            List<Vector2> uvs2 = new List<Vector2>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null) continue;
                int baseIndex = verts.Count;
                foreach (Vector3 v in ci.mesh.mVertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                Vector2[] u = ci.mesh.uv;
                for (int i = 0; i < ci.mesh.mVertices.Length; i++) uvs.Add(i < u.Length ? u[i] : Vector2.zero);
                Vector2[] u2 = ci.mesh.uv2;
                for (int i = 0; i < ci.mesh.mVertices.Length; i++) uvs2.Add(i < u2.Length ? u2[i] : Vector2.zero);
                int[] tris = ci.mesh.mSubMeshes[Math.Min(ci.subMeshIndex, ci.mesh.mSubMeshes.Length - 1)];
                int[] shifted = new int[tris.Length];
                for (int i = 0; i < tris.Length; i++) shifted[i] = tris[i] + baseIndex;
                if (mergeSubMeshes) merged.AddRange(shifted);
                else subs.Add(shifted);
            }
            mVertices = verts.ToArray();
            uv = uvs.ToArray();
            uv2 = uvs2.ToArray();
            mSubMeshes = mergeSubMeshes ? new[] { merged.ToArray() } : (subs.Count > 0 ? subs.ToArray() : new[] { new int[0] });
            RecalculateBounds();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
        public Vector4 lightmapScaleOffset { get; set; }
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
