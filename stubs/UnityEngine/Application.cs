// Stand-in for UnityEngine.Application: paths and reachability from Host; Quit sets Host.QuitRequested.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return Host.DataPath; } }
        public static NetworkReachability internetReachability { get { return Host.Reachability; } }
        public static void Quit() { Host.QuitRequested = true; }
    }
}
