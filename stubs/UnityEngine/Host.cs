// The stand-in's own host-facing part: what Unity's player loop, the headset and Android would do.
using System;
using System.Collections.Concurrent;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        static string s_DataPath, s_ResourcesPath;
        static readonly ConcurrentQueue<(int, Action)> s_Posted = new ConcurrentQueue<(int, Action)>();
        static int s_Generation;
        internal static Collider s_AimCollider;
        internal static Vector2 s_AimUV;

        public static string DataPath
        {
            get { return s_DataPath ?? (s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "GalnetixData")); }
            set { s_DataPath = value; }
        }
        public static string ResourcesPath
        {
            get { return s_ResourcesPath ?? (s_ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources")); }
            set { s_ResourcesPath = value; }
        }

        // One frame: time, posted actions, input latching, then the player loop.
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            int n = s_Posted.Count;
            (int, Action) item;
            while (n-- > 0 && s_Posted.TryDequeue(out item))
            {
                if (item.Item1 != s_Generation) continue;
                try { item.Item2(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            Input.Latch();
            PlayerLoop.Step();
        }

        public static void Post(Action action) { s_Posted.Enqueue((s_Generation, action)); }

        // Work off the frame thread (requests, media loads): Begin when it starts, End with what the frame
        // thread runs when it is done. A host that wants an instant network steps on once Pending is false.
        static int s_Pending;
        public static bool Pending { get { return System.Threading.Volatile.Read(ref s_Pending) > 0; } }
        public static void Begin() { System.Threading.Interlocked.Increment(ref s_Pending); }
        public static void End(Action action) { Post(action); System.Threading.Interlocked.Decrement(ref s_Pending); }

        public static void SetButton(string name, bool held) { Input.Set(name, held); }
        public static void SetKey(KeyCode key, bool held) { Input.Set(Input.KeyId(key), held); }
        public static void SetAxis(string name, float value) { Input.SetAxis(name, value); }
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

        // Android's UnitySendMessage. A null objectName sends to every object in the scene
        // (e.g. "OnApplicationPause" with "true"); the string converts to the method's parameter type.
        public static void SendMessage(string objectName, string method, string arg)
        {
            if (objectName == null)
            {
                foreach (GameObject g in PlayerLoop.AllSceneObjects()) Messages.Send(g, method, arg);
                return;
            }
            GameObject go = GameObject.Find(objectName);
            if (go == null) Debug.LogError("SendMessage: no object " + objectName);
            else go.SendMessage(method, arg);
        }

        public static event Action<string> OnLog;
        internal static void Log(string line)
        {
            Console.Out.WriteLine(line);
            Action<string> h = OnLog;
            if (h != null) h(line);
        }

        public static bool QuitRequested { get; internal set; }

        // Destroys every object and clears time, input, aim, posted actions and the caches (prefs, views).
        public static void Reset()
        {
            PlayerLoop.Reset();
            s_Generation++;
            (int, Action) item;
            while (s_Posted.TryDequeue(out item)) { }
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
