// Stands in for the Unity engine: the blank placeholder a prefab with no file loads as (see DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabPlaceholder
    {
        const int kMaxDepth = 4;
        static Dictionary<string, Type> sTypes;
        static int sAssemblyCount;

        // The MonoBehaviour class named by the last segment of an asset path ('/', '\\' or '&' separated).
        internal static Type FindBehaviourType(string path)
        {
            string[] parts = path.Split('/', '\\', '&');
            string last = parts[parts.Length - 1];
            int dot = last.LastIndexOf('.');
            if (dot > 0) last = last.Substring(0, dot);
            Type found;
            return Index().TryGetValue(last, out found) ? found : null;
        }

        // MonoBehaviour classes of the loaded assemblies by name (the first one found wins).
        static Dictionary<string, Type> Index()
        {
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            if (sTypes != null && all.Length == sAssemblyCount) return sTypes;
            Dictionary<string, Type> index = new Dictionary<string, Type>();
            foreach (Assembly a in all)
            {
                if (a.IsDynamic) continue;
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = Array.FindAll(ex.Types, t => t != null);
                }
                foreach (Type t in types)
                {
                    if (!t.IsAbstract && !t.IsGenericTypeDefinition && typeof(MonoBehaviour).IsAssignableFrom(t) && !index.ContainsKey(t.Name))
                    {
                        index[t.Name] = t;
                    }
                }
            }
            sTypes = index;
            sAssemblyCount = all.Length;
            return index;
        }

        // A GameObject asset carrying that class, its serialized object fields filled; null when no class has the name.
        internal static GameObject Build(string path)
        {
            Type t = FindBehaviourType(path);
            if (t == null) return null;
            GameObject go = new GameObject(t.Name, true);
            Component c = go.AddComponent(t);
            Fill(c, go, 1);
            return go;
        }

        static void Fill(object owner, GameObject holder, int depth)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(owner.GetType()))
            {
                Type ft = f.FieldType;
                object cur = f.GetValue(owner);
                if (ft == typeof(string))
                {
                    if (cur == null) f.SetValue(owner, "");
                    continue;
                }
                if (ft.IsArray)
                {
                    if (cur == null) f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0));
                    continue;
                }
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (cur == null) f.SetValue(owner, Activator.CreateInstance(ft));
                    continue;
                }
                if (depth > kMaxDepth) continue;
                if (ft == typeof(GameObject))
                {
                    if (cur == null) f.SetValue(owner, Child(holder, f.Name));
                    continue;
                }
                if (typeof(Component).IsAssignableFrom(ft))
                {
                    if (cur != null || ft.IsAbstract || ft.IsGenericTypeDefinition) continue;
                    GameObject child = Child(holder, f.Name);
                    Component comp = child.AddComponent(ft);
                    f.SetValue(owner, comp);
                    if (comp is MonoBehaviour) Fill(comp, child, depth + 1);
                    continue;
                }
                if (IsSerializableClass(ft))
                {
                    if (cur == null)
                    {
                        if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
                        cur = Activator.CreateInstance(ft, true);
                        f.SetValue(owner, cur);
                    }
                    Fill(cur, Child(holder, f.Name), depth + 1);
                }
            }
            if (owner is MonoBehaviour) Layout(owner, holder, depth);
        }

        // The values a prefab would hold where the code needs them (Assets/Layouts/<class>.json: field name, or a
        // dotted path of fields and element numbers (through an object, its component's), -> value; for an object or
        // component field, the name of a class its object carries;
        // for an array or list of objects or components, the class names of its child objects, one each).
        // A class's layout follows those of the classes it derives from.
        static void Layout(object owner, GameObject holder, int depth)
        {
            List<Type> types = new List<Type>();
            for (Type t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) types.Insert(0, t);
            foreach (Type t in types)
            {
                string file = Path.Combine(Application.dataPath, "Layouts", t.Name + ".json");
                if (File.Exists(file)) Layout(owner, holder, depth, file);
            }
        }

        static void Layout(object owner, GameObject holder, int depth, string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    string key = p.Name;
                    object target = owner;
                    if (key.StartsWith("/") && key.IndexOf('.') > 0)
                    {
                        // "/PATH.Class.field": a field of a part laid out before
                        target = Find(holder, key.Substring(1, key.IndexOf('.') - 1).Split('/'));
                        key = key.Substring(key.IndexOf('.') + 1);
                    }
                    else if (key.StartsWith("/"))
                    {
                        if (p.Value.ValueKind == JsonValueKind.False)
                        {
                            // "/PATH": false: the object at that path starts hidden
                            GameObject hidden = Find(holder, p.Name.Substring(1).Split('/'));
                            if (hidden == null) throw new InvalidDataException(file + ": " + p.Name + ": no object");
                            hidden.SetActive(false);
                        }
                        else if (p.Value.ValueKind == JsonValueKind.Array)
                        {
                            foreach (JsonElement c in p.Value.EnumerateArray()) Part(holder, p.Name.Substring(1).Split('/'), c.GetString(), depth, file);
                        }
                        else
                        {
                            Part(holder, p.Name.Substring(1).Split('/'), p.Value.GetString(), depth, file);
                        }
                        continue;
                    }
                    FieldInfo f = null;
                    bool element = false;
                    foreach (string name in key.Split('.'))
                    {
                        if (f != null) target = f.GetValue(target);
                        f = null;
                        element = false;
                        // a number names an element of the array or list reached
                        int at;
                        IList items = target as IList;
                        if (items != null && int.TryParse(name, out at))
                        {
                            target = at < items.Count ? items[at] : null;
                            element = true;
                            continue;
                        }
                        // after an object, a class name steps to the component of that class it carries
                        Type ct;
                        GameObject g = target as GameObject;
                        if (g != null && Index().TryGetValue(name, out ct) && g.GetComponent(ct) != null)
                        {
                            target = g.GetComponent(ct);
                            continue;
                        }
                        // through an object, the field of the component on it that has one
                        if (target is GameObject)
                            target = Array.Find(((GameObject)target).GetComponents<Component>(), c => Field(c, name) != null);
                        f = target == null ? null : Field(target, name);
                        if (f == null) break;
                    }
                    GameObject eo = !element ? null : target is Component ? ((Component)target).gameObject : target as GameObject;
                    if (eo != null && p.Value.ValueKind == JsonValueKind.String && p.Value.GetString().StartsWith("/"))
                    {
                        // "FIELD.N": "/PATH": that element's object sits below the object at that path of names
                        GameObject under = Find(holder, p.Value.GetString().Substring(1).Split('/'));
                        if (under == null) throw new InvalidDataException(file + ": " + p.Name + ": no object " + p.Value.GetString());
                        eo.transform.SetParent(under.transform, false);
                    }
                    if (f == null) continue;
                    if (p.Value.ValueKind == JsonValueKind.Array && ObjectElement(f.FieldType) != null && (p.Value.GetArrayLength() == 0 || p.Value[0].ValueKind == JsonValueKind.String))
                    {
                        Component c = target as Component;
                        f.SetValue(target, Children(f, p.Value, c != null ? c.gameObject : holder, depth, file));
                        continue;
                    }
                    object cur = f.GetValue(target);
                    GameObject go = cur is Component ? ((Component)cur).gameObject : cur as GameObject;
                    Type t;
                    if (go != null && p.Value.ValueKind == JsonValueKind.False)
                    {
                        // false: the field's object starts hidden
                        go.SetActive(false);
                    }
                    else if (go != null && p.Value.ValueKind == JsonValueKind.String && p.Value.GetString().StartsWith("/"))
                    {
                        // "/PATH": the field's object sits below the object at that path of names
                        GameObject under = Find(holder, p.Value.GetString().Substring(1).Split('/'));
                        if (under == null) throw new InvalidDataException(file + ": " + p.Name + ": no object " + p.Value.GetString());
                        go.transform.SetParent(under.transform, false);
                    }
                    else if (go != null && p.Value.ValueKind == JsonValueKind.String && Index().TryGetValue(p.Value.GetString(), out t))
                    {
                        if (cur is Component && cur.GetType() == f.FieldType && t != f.FieldType && f.FieldType.IsAssignableFrom(t))
                        {
                            // a class derived from the field's type: the field holds that component, not the placeholder
                            Object.DestroyImmediate((Component)cur);
                            Component c = go.AddComponent(t);
                            f.SetValue(target, c);
                            Fill(c, go, depth + 1);
                        }
                        else if (go.GetComponent(t) == null) Fill(go.AddComponent(t), go, depth + 1);
                    }
                    else
                    {
                        f.SetValue(target, p.Value.Deserialize(f.FieldType));
                    }
                }
            }
        }

        static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        // A part that no field holds ("/PATH": class, or an array of classes): the object at that path of names below the holder (made where
        // missing) carries the class, its fields filled from its own layout.
        static void Part(GameObject holder, string[] path, string name, int depth, string file)
        {
            Type t;
            if (!Index().TryGetValue(name, out t)) throw new InvalidDataException(file + ": /" + string.Join("/", path) + ": no class " + name);
            GameObject go = holder;
            foreach (string n in path)
            {
                Transform found = go.mTransform.mChildren.Find(c => c.gameObject.name == n);
                go = found != null ? found.gameObject : Child(go, n);
            }
            if (go.GetComponent(t) == null) Fill(go.AddComponent(t), go, depth + 1);
        }

        // The object at that path of names below the holder, else null.
        static GameObject Find(GameObject holder, string[] path)
        {
            GameObject go = holder;
            foreach (string n in path)
            {
                Transform found = go == null ? null : go.mTransform.mChildren.Find(c => c.gameObject.name == n);
                go = found != null ? found.gameObject : null;
            }
            return go;
        }

        // The element type of an array or list of objects, components or [Serializable] classes, else null.
        static Type ObjectElement(Type t)
        {
            Type e = t.IsArray ? t.GetElementType()
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            return e != null && (e == typeof(GameObject) || typeof(Component).IsAssignableFrom(e) || IsSerializableClass(e)) ? e : null;
        }

        // One child object per class name ("GameObject" for a bare one; "Class:name" names the object, else the field
        // does), carrying that class (a [Serializable] class's fields are filled below it): the field's array or list.
        static object Children(FieldInfo f, JsonElement names, GameObject holder, int depth, string file)
        {
            Type elem = ObjectElement(f.FieldType);
            IList items = new List<object>();
            foreach (JsonElement n in names.EnumerateArray())
            {
                string name = n.GetString();
                int colon = name.IndexOf(':');
                GameObject child = Child(holder, colon > 0 ? name.Substring(colon + 1) : f.Name);
                if (colon > 0) name = name.Substring(0, colon);
                object item = child;
                if (IsSerializableClass(elem))
                {
                    item = Activator.CreateInstance(elem, true);
                    Fill(item, child, depth + 1);
                }
                else if (name != "GameObject")
                {
                    Type t;
                    if (!Index().TryGetValue(name, out t)) throw new InvalidDataException(file + ": " + f.Name + ": no class " + name);
                    Component c = child.AddComponent(t);
                    Fill(c, child, depth + 1);
                    if (elem != typeof(GameObject)) item = c;
                }
                if (!elem.IsInstanceOfType(item)) throw new InvalidDataException(file + ": " + f.Name + ": " + name + " is no " + elem.Name);
                items.Add(item);
            }
            IList result = f.FieldType.IsArray ? Array.CreateInstance(elem, items.Count) : (IList)Activator.CreateInstance(f.FieldType);
            for (int i = 0; i < items.Count; i++)
            {
                if (f.FieldType.IsArray) result[i] = items[i];
                else result.Add(items[i]);
            }
            return result;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && !typeof(IEnumerable).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, true);
            go.mTransform.mParent = parent.mTransform;
            parent.mTransform.mChildren.Add(go.mTransform);
            return go;
        }
    }
}
