// Stand-in for Unity's player loop: activation (Awake/OnEnable/OnDisable), Start/Update/LateUpdate, coroutines, Invoke, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static int BuildDepth;
        internal static bool Building { get { return BuildDepth > 0; } }
        internal static bool InFrame, InEndOfFrame;

        static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<Object> s_Destroys = new List<Object>();
        static float s_FixedAccum;
        const float FixedStep = 0.02f;   // Time.fixedDeltaTime

        class InvokeCall { public MonoBehaviour Owner; public string Method; public float Due, Rate; }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in Roots.ToArray()) Subtree(r, all);
            return all;
        }
        internal static List<GameObject> Subtree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform c in go.m_Transform.m_Children.ToArray()) Subtree(c.m_GameObject, into);
            return into;
        }

        // --- activation ---
        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in Subtree(go, new List<GameObject>()))
                foreach (Component c in g.m_Components.ToArray()) RefreshComponent(c);
        }

        internal static void RefreshComponent(Component c)
        {
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null || m.m_Destroyed) return;
            GameObject go = m.m_GameObject;
            bool active = go.m_InScene && !go.m_Destroyed && go.activeInHierarchy;
            if (active && !m.m_Awoken)
            {
                m.m_Awoken = true;
                Messages.Lifecycle(m, "Awake");
                active = go.m_InScene && !go.m_Destroyed && !m.m_Destroyed && go.activeInHierarchy;
            }
            bool want = active && m.enabled;
            if (want && !m.m_Live)
            {
                m.m_Live = true;
                s_Live.Add(m);
                Messages.Lifecycle(m, "OnEnable");
            }
            else if (!want && m.m_Live)
            {
                m.m_Live = false;
                s_Live.Remove(m);
                Messages.Lifecycle(m, "OnDisable");
            }
            if (!active) StopCoroutines(m, r => true);
        }

        // --- frame ---
        internal static void Step()
        {
            InFrame = true;
            try
            {
                RunDestroys();
                for (int pass = 0; pass < 10; pass++)
                {
                    bool any = false;
                    foreach (MonoBehaviour m in s_Live.ToArray())
                        if (m.m_Live && !m.m_Started)
                        {
                            any = true;
                            m.m_Started = true;
                            Messages.Lifecycle(m, "Start");
                        }
                    if (!any) break;
                }
                s_FixedAccum += Time.deltaTime;
                // At most 10 FixedUpdate calls run per frame, and any time left above one step is
                // then dropped, whereas Unity limits catch-up through Time.maximumDeltaTime rather
                // than by a call count.
                for (int n = 0; s_FixedAccum >= FixedStep && n < 10; n++)
                {
                    s_FixedAccum -= FixedStep;
                    Broadcast("FixedUpdate", null);
                }
                if (s_FixedAccum > FixedStep) s_FixedAccum = 0f;
                Broadcast("Update", null);
                RunInvokes();
                RunCoroutines(false);
                Broadcast("LateUpdate", null);
                // OnWillRenderObject goes every frame to each started live script whose object has
                // any Renderer, with no visibility test, unlike Unity, which sends it only for
                // renderers a camera is about to draw.
                Broadcast("OnWillRenderObject", typeof(Renderer));
                Broadcast("OnPostRender", typeof(Camera));
                InEndOfFrame = true;
                RunCoroutines(true);
                RunDestroys();
            }
            finally { InFrame = InEndOfFrame = false; }
        }

        // To every live script, or only to those beside a component of the given type (a renderer drawn, a camera).
        static void Broadcast(string message, Type beside)
        {
            foreach (MonoBehaviour m in s_Live.ToArray())
                if (m.m_Live && m.m_Started && (beside == null || m.m_GameObject.GetComponent(beside) != null))
                    Messages.Lifecycle(m, message);
        }

        // --- coroutines ---
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.m_GameObject.m_InScene || !owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == owner && which(c)) Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
        }

        // Runs the routine up to its next wait; nested IEnumerators run inside it.
        static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        foreach (Coroutine w in s_Coroutines.ToArray())
                            if (w.m_Wait == c && !w.m_Done && Time.frameCount > w.m_WaitFrame) Advance(w);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
                c.m_Wait = y;
                c.m_WaitFrame = Time.frameCount;
                WaitForSeconds ws = y as WaitForSeconds;
                if (ws != null) c.m_WaitUntil = Time.time + ws.m_Seconds;
                if (y is WaitForEndOfFrame) c.m_WaitFrame = InFrame && !InEndOfFrame ? Time.frameCount - 1 : Time.frameCount;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c.m_Wait;
            if ((y is WaitForEndOfFrame) != endOfFrame || Time.frameCount <= c.m_WaitFrame) return false;
            if (y is WaitForSeconds) return Time.time >= c.m_WaitUntil;
            if (y is Coroutine) return ((Coroutine)y).m_Done;
            if (y is CustomYieldInstruction) return !((CustomYieldInstruction)y).keepWaiting;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        // --- Invoke ---
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeCall { Owner = owner, Method = method, Due = Time.time + time, Rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeCall i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i)) continue;
                if (Time.time < i.Due) continue;
                if (i.Rate > 0f) i.Due += i.Rate; else s_Invokes.Remove(i);
                object r;
                if (!Messages.TryCall(i.Owner, i.Method, null, false, out r))
                    Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
            }
        }

        // --- Destroy ---
        internal static void QueueDestroy(Object obj)
        {
            if (obj != null) s_Destroys.Add(obj);
        }
        static void RunDestroys()
        {
            Object[] due = s_Destroys.ToArray();
            s_Destroys.Clear();
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go == null && comp == null) { obj.m_Destroyed = true; return; }
            List<GameObject> tree = go != null ? Subtree(go, new List<GameObject>()) : new List<GameObject>();
            List<Component> comps = new List<Component>();
            if (comp != null) comps.Add(comp);
            foreach (GameObject g in tree) comps.AddRange(g.m_Components);
            foreach (Component c in comps)
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && m.m_Live) { m.m_Live = false; s_Live.Remove(m); Messages.Lifecycle(m, "OnDisable"); }
            }
            foreach (Component c in comps)
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && m.m_Awoken) Messages.Lifecycle(m, "OnDestroy");
            }
            if (comp != null) comp.m_GameObject.m_Components.Remove(comp);
            if (go != null)
            {
                Transform p = go.m_Transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.m_Transform);
                Roots.Remove(go);
            }
            foreach (Component c in comps)
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null) { s_Live.Remove(m); StopCoroutines(m, r => true); CancelInvoke(m, null); }
                c.m_Destroyed = true;
            }
            foreach (GameObject g in tree) { g.m_Destroyed = true; g.m_InScene = false; }
        }

        internal static void Reset()
        {
            // OnDestroy code may create objects (singletons): those go in the next pass.
            for (int pass = 0; pass < 10 && Roots.Count > 0; pass++)
                foreach (GameObject r in Roots.ToArray()) DestroyNow(r);
            Roots.Clear();
            s_Live.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_FixedAccum = 0f;
        }
    }
}
