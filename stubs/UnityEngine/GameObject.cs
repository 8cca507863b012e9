// Stands in for the Unity engine: UnityEngine.GameObject (components, active state, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal Transform mTransform;
        internal bool mActiveSelf = true;
        internal bool mIsAsset;
        internal bool mDontDestroyOnLoad;
        string mTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            mIsAsset = isAsset;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            if (!isAsset) Engine.RegisterGameObject(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored as it is here, whereas Unity reports an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }

        public string tag
        {
            get { return mTag; }
            // This stub accepts any string and turns null or empty into "Untagged", while Unity
            // throws a UnityException when the tag is not defined in the project's tag list.
            set { mTag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// This is a plain string comparison, so an undefined tag simply gives false, whereas Unity
        /// also reports an error for a tag that is not defined in the project.
        /// </summary>
        public bool CompareTag(string tag) { return mTag == tag; }

        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (mDestroyed || !mActiveSelf) return false;
                Transform p = mTransform.mParent;
                return p == null || p.mGameObject.activeInHierarchy;
            }
        }

        // Old name of activeSelf's setter/getter.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        // Objects that take part in the frame loop: in the scene, not a loaded asset.
        internal bool inScene { get { return !mIsAsset && !mDestroyed; } }

        public void SetActive(bool value)
        {
            if (mDestroyed || mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.HierarchyActiveChanged(this, now);
        }

        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            for (int i = 0; i < mTransform.childCount; i++) mTransform.GetChild(i).gameObject.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (mDestroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (componentType == typeof(Transform)) return mTransform;
            foreach (object attr in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent req = (RequireComponent)attr;
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.mGameObject = this;
            mComponents.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && inScene)
            {
                Engine.RegisterBehaviour(mb);
                if (activeInHierarchy) Engine.ActivateBehaviour(mb);
            }
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && c is T) results.Add((T)(object)c);
            }
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            for (int i = 0; i < mTransform.mChildren.Count; i++)
            {
                c = mTransform.mChildren[i].mGameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(includeInactive, results);
        }

        void CollectInChildren<T>(bool includeInactive, List<T> results)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && c is T) results.Add((T)(object)c);
            }
            for (int i = 0; i < mTransform.mChildren.Count; i++)
            {
                mTransform.mChildren[i].mGameObject.CollectInChildren(includeInactive, results);
            }
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> all = new List<Component>();
            CollectInChildren(includeInactive, all);
            return all.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            Component c = GetComponentInParent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = mTransform; t != null; t = t.mParent)
            {
                if (!t.mGameObject.activeInHierarchy) continue;
                Component c = t.mGameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            GetComponentsInParent(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            for (Transform t = mTransform; t != null; t = t.mParent)
            {
                if (!includeInactive && !t.mGameObject.activeInHierarchy) continue;
                foreach (Component c in t.mGameObject.mComponents)
                {
                    if (!c.mDestroyed && c is T) results.Add((T)(object)c);
                }
            }
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            GetComponentsInParent(includeInactive, list);
            return list.FindAll(c => type.IsInstanceOfType(c)).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = BroadcastInner(methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        bool BroadcastInner(string methodName, object parameter)
        {
            bool any = Messages.Send(this, methodName, parameter);
            foreach (Transform child in mTransform.mChildren.ToArray())
            {
                if (child.mGameObject.BroadcastInner(methodName, parameter)) any = true;
            }
            return any;
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = mTransform; t != null; t = t.mParent)
            {
                if (Messages.Send(t.mGameObject, methodName, value)) any = true;
            }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
        }

        // First active scene object with this name, or with this path ("A/B", "/Root/A").
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                bool rooted = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (!go.activeInHierarchy || go.name != first) continue;
                    if (rooted && go.mTransform.mParent != null) continue;
                    if (slash < 0) return go;
                    Transform t = go.mTransform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// An unknown tag just finds nothing here and gives null, where Unity throws a
        /// UnityException for a tag not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.mTag == tag && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>
        /// As with the single-object search, an unknown tag gives an empty array here instead of
        /// the UnityException Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.mTag == tag && go.activeInHierarchy) list.Add(go);
            }
            return list.ToArray();
        }

        internal override void DestroyNow()
        {
            if (mDestroyed) return;
            Engine.DestroyGameObject(this);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }
}
