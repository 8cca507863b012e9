// Stands in for the Unity engine: UnityEngine.Material and Shader (they keep the values set on them; nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> sIds = new Dictionary<string, int>();
        static readonly Dictionary<string, object> sGlobals = new Dictionary<string, object>();
        static readonly HashSet<string> sGlobalKeywords = new HashSet<string>();

        public int maximumLOD { get; set; } = -1;
        public static int globalMaximumLOD { get; set; } = -1;
        /// <summary>
        /// Queue stays at 2000 unless set from within this stub assembly, while Unity takes a
        /// shader's render queue from the shader itself.
        /// </summary>
        public int renderQueue { get; internal set; } = 2000;
        /// <summary>
        /// Always true in this stub, while Unity reports false for a shader the current hardware
        /// cannot run.
        /// </summary>
        public bool isSupported { get { return true; } }

        // Shaders have no source here: Find gives one shader object per name.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            lock (sShaders)
            {
                Shader s;
                if (!sShaders.TryGetValue(name, out s) || s.mDestroyed)
                {
                    // Any non-empty name makes a new shader in this stub, so callers never see the
                    // null that Unity's Find returns for a shader it cannot find.
                    s = new Shader();
                    s.name = name;
                    sShaders[name] = s;
                }
                return s;
            }
        }

        public static int PropertyToID(string name)
        {
            lock (sIds)
            {
                int id;
                if (!sIds.TryGetValue(name, out id))
                {
                    id = sIds.Count + 1;
                    sIds[name] = id;
                }
                return id;
            }
        }

        internal static string IdToName(int id)
        {
            lock (sIds)
            {
                foreach (KeyValuePair<string, int> p in sIds)
                {
                    if (p.Value == id) return p.Key;
                }
            }
            return "#" + id;
        }

        public static void SetGlobalFloat(string name, float value) { sGlobals[name] = value; }
        public static void SetGlobalFloat(int id, float value) { sGlobals[IdToName(id)] = value; }
        public static void SetGlobalInt(string name, int value) { sGlobals[name] = (float)value; }
        public static void SetGlobalVector(string name, Vector4 value) { sGlobals[name] = value; }
        public static void SetGlobalVector(int id, Vector4 value) { sGlobals[IdToName(id)] = value; }
        public static void SetGlobalColor(string name, Color value) { sGlobals[name] = (Vector4)value; }
        public static void SetGlobalColor(int id, Color value) { sGlobals[IdToName(id)] = (Vector4)value; }
        public static void SetGlobalTexture(string name, Texture value) { sGlobals[name] = value; }
        public static void SetGlobalTexture(int id, Texture value) { sGlobals[IdToName(id)] = value; }
        public static void SetGlobalMatrix(string name, Matrix4x4 value) { sGlobals[name] = value; }
        public static void SetGlobalMatrix(int id, Matrix4x4 value) { sGlobals[IdToName(id)] = value; }

        public static float GetGlobalFloat(string name)
        {
            object v;
            return sGlobals.TryGetValue(name, out v) && v is float ? (float)v : 0f;
        }

        public static Vector4 GetGlobalVector(string name)
        {
            object v;
            return sGlobals.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero;
        }

        public static void EnableKeyword(string keyword) { sGlobalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { sGlobalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return sGlobalKeywords.Contains(keyword); }
        /// <summary>
        /// Empty in this stub: nothing is compiled or loaded, unlike Unity, which prepares shader
        /// variants here.
        /// </summary>
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        Dictionary<string, object> mProps = new Dictionary<string, object>();
        HashSet<string> mKeywords = new HashSet<string>();
        int mRenderQueue = -1;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = "";
        }

        public Material(Material source)
        {
            CopyPropertiesFromMaterial(source);
            shader = source.shader;
            name = source.name;
        }

        public Material(string contents)
        {
            name = "";
        }

        public Shader shader { get; set; }

        internal override Object CloneObject()
        {
            Material m = (Material)base.CloneObject();
            m.mProps = new Dictionary<string, object>(mProps);
            m.mKeywords = new HashSet<string>(mKeywords);
            return m;
        }

        public int renderQueue
        {
            get { return mRenderQueue >= 0 ? mRenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { mRenderQueue = value; }
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        public string[] shaderKeywords
        {
            get { return new List<string>(mKeywords).ToArray(); }
            set { mKeywords = new HashSet<string>(value ?? new string[0]); }
        }

        // Shaders have no property lists here: a material takes every property.
        public bool HasProperty(string propertyName) { return true; }
        public bool HasProperty(int nameID) { return true; }

        T Get<T>(string name, T def)
        {
            object v;
            return mProps.TryGetValue(name, out v) && v is T ? (T)v : def;
        }

        public void SetColor(string name, Color value) { mProps[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.IdToName(nameID), value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public Color GetColor(int nameID) { return GetColor(Shader.IdToName(nameID)); }
        public void SetFloat(string name, float value) { mProps[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IdToName(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Shader.IdToName(nameID)); }
        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }
        public void SetVector(string name, Vector4 value) { mProps[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.IdToName(nameID), value); }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public Vector4 GetVector(int nameID) { return GetVector(Shader.IdToName(nameID)); }
        public void SetMatrix(string name, Matrix4x4 value) { mProps[name] = value; }
        public void SetMatrix(int nameID, Matrix4x4 value) { SetMatrix(Shader.IdToName(nameID), value); }
        public Matrix4x4 GetMatrix(string name) { return Get(name, Matrix4x4.identity); }
        public void SetTexture(string name, Texture value) { mProps[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.IdToName(nameID), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture GetTexture(int nameID) { return GetTexture(Shader.IdToName(nameID)); }
        public void SetTextureOffset(string name, Vector2 value) { mProps[name + "#offset"] = value; }
        public void SetTextureOffset(int nameID, Vector2 value) { SetTextureOffset(Shader.IdToName(nameID), value); }
        public Vector2 GetTextureOffset(string name) { return Get(name + "#offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { mProps[name + "#scale"] = value; }
        public void SetTextureScale(int nameID, Vector2 value) { SetTextureScale(Shader.IdToName(nameID), value); }
        public Vector2 GetTextureScale(string name) { return Get(name + "#scale", Vector2.one); }

        public void EnableKeyword(string keyword) { mKeywords.Add(keyword); }
        public void DisableKeyword(string keyword) { mKeywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return mKeywords.Contains(keyword); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            mProps = new Dictionary<string, object>(mat.mProps);
            mKeywords = new HashSet<string>(mat.mKeywords);
            mRenderQueue = mat.mRenderQueue;
        }

        public void Lerp(Material start, Material end, float t)
        {
            foreach (KeyValuePair<string, object> p in start.mProps)
            {
                object e;
                if (!end.mProps.TryGetValue(p.Key, out e)) continue;
                if (p.Value is float && e is float) mProps[p.Key] = Mathf.Lerp((float)p.Value, (float)e, t);
                else if (p.Value is Color && e is Color) mProps[p.Key] = Color.Lerp((Color)p.Value, (Color)e, t);
            }
        }
    }
}
