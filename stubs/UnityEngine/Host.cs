// The stand-in's own host-facing part: what Unity's player loop, the headset and Android would do.
using System;
using System.Collections.Concurrent;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static string s_DataPath;
        static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        internal static Collider s_AimCollider;
        internal static Vector2 s_AimUV;

        public static string DataPath
        {
            get { return s_DataPath ?? (s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "GalnetixData")); }
            set { s_DataPath = value; }
        }

        // One frame: time, posted actions, input latching, then the player loop.
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            int n = s_Posted.Count;
            Action action;
            while (n-- > 0 && s_Posted.TryDequeue(out action))
            {
                try { action(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            Input.Latch();
            PlayerLoop.Step();
        }

        // Work off the frame thread (requests, media loads): Begin when it starts, End with what the frame
        // thread runs when it is done. A host that wants an instant network steps on once Pending is false.
        static int s_Pending;
        public static bool Pending { get { return System.Threading.Volatile.Read(ref s_Pending) > 0; } }
        public static void Begin() { System.Threading.Interlocked.Increment(ref s_Pending); }
        public static void End(Action action) { s_Posted.Enqueue(action); System.Threading.Interlocked.Decrement(ref s_Pending); }

        public static void SetButton(string name, bool held) { Input.Set(name, held); }
        public static Vector3 MousePosition { get; set; }

        public static void Aim(Collider target, Vector2 uv) { s_AimCollider = target; s_AimUV = uv; }
        public static void Aim(string path, Vector2 uv)
        {
            GameObject go = GameObject.Find(path);
            Collider c = go == null ? null : go.GetComponent<Collider>();
            if (c == null) throw new ArgumentException("No active object with a collider at " + path);
            Aim(c, uv);
        }
        public static void AimNone() { s_AimCollider = null; }

        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // Android's UnitySendMessage.
        public static void SendMessage(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) Debug.LogError("SendMessage: no object " + objectName);
            else go.SendMessage(method, arg);
        }

        public static bool QuitRequested { get; internal set; }

        // Destroys every object and clears time, input, aim, posted actions and the caches (prefs, views).
        public static void Reset()
        {
            PlayerLoop.Reset();
            s_Posted.Clear();
            Time.Reset();
            Input.Reset();
            MousePosition = Vector3.zero;
            s_AimCollider = null;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            QuitRequested = false;
            PlayerPrefs.ClearCache();
            Resources.ClearCache();
        }
    }
}
