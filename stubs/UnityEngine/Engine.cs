// Stands in for the Unity engine: the scene registry and MonoBehaviour life cycle behind the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();

        internal static void RegisterGameObject(GameObject go) { sObjects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in sObjects.ToArray())
            {
                if (!go.mDestroyed) yield return go;
            }
        }

        internal static int RootIndex(GameObject go)
        {
            int i = 0;
            foreach (GameObject o in sObjects)
            {
                if (o == go) return i;
                if (o.mTransform.mParent == null && !o.mDestroyed) i++;
            }
            return -1;
        }

        // Active scene objects (GameObjects) or components of active scene objects.
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            bool wantGo = typeof(GameObject).IsAssignableFrom(type);
            foreach (GameObject go in sObjects.ToArray())
            {
                if (go.mDestroyed || !go.activeInHierarchy) continue;
                if (wantGo)
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.mComponents.ToArray())
                {
                    if (!c.mDestroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        // A loaded asset object that got parented under a scene object (or instantiated) joins the scene.
        internal static void MoveIntoScene(GameObject go)
        {
            if (!go.mIsAsset) return;
            go.mIsAsset = false;
            sObjects.Add(go);
            foreach (Component c in go.mComponents)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) RegisterBehaviour(mb);
            }
            foreach (Transform child in go.mTransform.mChildren.ToArray()) MoveIntoScene(child.mGameObject);
        }

        internal static void RegisterBehaviour(MonoBehaviour mb)
        {
            if (mb.mRegistered) return;
            mb.mRegistered = true;
            sBehaviours.Add(mb);
        }

        // The object became active in the hierarchy: Awake (once) and OnEnable for its behaviours.
        internal static void ActivateBehaviour(MonoBehaviour mb)
        {
            if (mb.mDestroyed || !mb.mGameObject.inScene) return;
            if (!mb.mAwoken)
            {
                mb.mAwoken = true;
                Messages.Call(mb, MessageId.Awake);
                if (mb.mDestroyed || !mb.mGameObject.activeInHierarchy) return;
            }
            if (mb.mEnabled && !mb.mEnableCalled)
            {
                mb.mEnableCalled = true;
                Messages.Call(mb, MessageId.OnEnable);
            }
        }

        internal static void DeactivateBehaviour(MonoBehaviour mb, bool objectInactive)
        {
            if (mb.mEnableCalled)
            {
                mb.mEnableCalled = false;
                Messages.Call(mb, MessageId.OnDisable);
            }
            // Unity stops coroutines when the object is deactivated (not when the behaviour is disabled).
            if (objectInactive) mb.StopAllCoroutines();
        }

        internal static void BehaviourEnabledChanged(MonoBehaviour mb)
        {
            if (mb.mDestroyed || mb.mGameObject == null || !mb.mGameObject.inScene || !mb.mGameObject.activeInHierarchy) return;
            if (mb.mEnabled) ActivateBehaviour(mb);
            else DeactivateBehaviour(mb, false);
        }

        internal static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (!go.inScene) return;
            List<GameObject> list = new List<GameObject>();
            CollectChanged(go, active, list);
            foreach (GameObject g in list)
            {
                if (g.mDestroyed || g.activeInHierarchy != active) continue;
                foreach (Component c in g.mComponents.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.mDestroyed) continue;
                    if (active)
                    {
                        if (!g.activeInHierarchy) break;
                        ActivateBehaviour(mb);
                    }
                    else
                    {
                        DeactivateBehaviour(mb, true);
                    }
                }
            }
        }

        static void CollectChanged(GameObject go, bool active, List<GameObject> list)
        {
            if (go.activeInHierarchy != active) return;
            list.Add(go);
            foreach (Transform t in go.mTransform.mChildren) CollectChanged(t.mGameObject, active, list);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.mDestroyPending && t <= 0f) return;
            if (t <= 0f) obj.mDestroyPending = true;
            sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyGameObject(GameObject go)
        {
            foreach (Transform child in go.mTransform.mChildren.ToArray())
            {
                if (!child.mGameObject.mDestroyed) DestroyGameObject(child.mGameObject);
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.mComponents.ToArray())
            {
                if (c is Transform) continue;
                DestroyComponentInner(c, active);
            }
            Transform p = go.mTransform.mParent;
            if (p != null) p.mChildren.Remove(go.mTransform);
            go.mTransform.mParent = null;
            go.mTransform.mDestroyed = true;
            go.mDestroyed = true;
            sObjects.Remove(go);
        }

        internal static void DestroyComponent(Component c)
        {
            bool active = c.mGameObject != null && c.mGameObject.activeInHierarchy;
            DestroyComponentInner(c, active);
        }

        static void DestroyComponentInner(Component c, bool active)
        {
            if (c.mDestroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (active) DeactivateBehaviour(mb, true);
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                c.mDestroyed = true;
                if (mb.mAwoken) Messages.Call(mb, MessageId.OnDestroy);
            }
            c.mDestroyed = true;
            if (c.mGameObject != null) c.mGameObject.mComponents.Remove(c);
        }

        static float sFixedAccum;

        // One frame: Start, FixedUpdate, Update, coroutines and Invoke, LateUpdate, destroys.
        internal static void RunFrame()
        {
            MonoBehaviour[] list = SnapshotBehaviours();
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.mStarted && IsLive(mb))
                {
                    mb.mStarted = true;
                    Messages.Call(mb, MessageId.Start);
                }
            }
            sFixedAccum += Time.deltaTime;
            int steps = 0;
            // At most five FixedUpdate steps run per frame, and on the fifth step any time still
            // accumulated is dropped, not carried over. Unity caps the steps through
            // Time.maximumDeltaTime instead. For example, with fixedDeltaTime 0.02 and a frame of
            // 0.15 seconds, five steps run and the remaining 0.05 seconds is discarded.
            while (sFixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f && steps < 5)
            {
                sFixedAccum -= Time.fixedDeltaTime;
                steps++;
                foreach (MonoBehaviour mb in list)
                {
                    if (mb.mStarted && IsLive(mb)) Messages.Call(mb, MessageId.FixedUpdate);
                }
            }
            if (steps == 5) sFixedAccum = 0f;
            foreach (MonoBehaviour mb in list)
            {
                if (mb.mStarted && IsLive(mb)) Messages.Call(mb, MessageId.Update);
            }
            foreach (MonoBehaviour mb in SnapshotBehaviours())
            {
                if (mb.mDestroyed) continue;
                mb.RunInvokes();
                RunCoroutines(mb);
            }
            foreach (MonoBehaviour mb in list)
            {
                if (mb.mStarted && IsLive(mb)) Messages.Call(mb, MessageId.LateUpdate);
            }
            ProcessDestroyQueue();
        }

        static void RunCoroutines(MonoBehaviour mb)
        {
            if (mb.mCoroutines.Count == 0) return;
            foreach (Coroutine co in mb.mCoroutines.ToArray())
            {
                if (mb.mDestroyed) return;
                if (co.IsReady()) co.Step();
            }
        }

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.mDestroyed && mb.mEnabled && mb.mGameObject != null && mb.mGameObject.inScene && mb.mGameObject.activeInHierarchy;
        }

        static MonoBehaviour[] SnapshotBehaviours()
        {
            sBehaviours.RemoveAll(b => b.mDestroyed);
            return sBehaviours.ToArray();
        }

        internal static void ProcessDestroyQueue()
        {
            if (sDestroyQueue.Count == 0) return;
            List<KeyValuePair<Object, float>> due = sDestroyQueue.FindAll(p => p.Value <= Time.time);
            sDestroyQueue.RemoveAll(p => p.Value <= Time.time);
            foreach (KeyValuePair<Object, float> p in due)
            {
                if (!p.Key.mDestroyed) p.Key.DestroyNow();
            }
        }

        // Sends a message to every live behaviour (OnApplicationPause / OnApplicationQuit / OnApplicationFocus).
        internal static void SendToAll(MessageId id, object arg)
        {
            foreach (MonoBehaviour mb in SnapshotBehaviours())
            {
                if (IsLive(mb)) Messages.Call(mb, id, arg);
            }
        }

        // A new level: every root object not kept by DontDestroyOnLoad goes.
        internal static void UnloadScene()
        {
            foreach (GameObject go in sObjects.ToArray())
            {
                if (!go.mDestroyed && go.mTransform.mParent == null && !go.mDontDestroyOnLoad) go.DestroyNow();
            }
        }
    }
}
