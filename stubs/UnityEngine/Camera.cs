// Stand-in for UnityEngine.Camera: nothing is drawn; the engine calls OnPostRender on scripts beside it.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // The first enabled camera of the active objects (there are no tags).
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled) return c;
                return null;
            }
        }
    }
}
