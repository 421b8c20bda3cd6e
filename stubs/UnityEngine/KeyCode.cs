// Stand-in for UnityEngine.KeyCode: the keys the app reads.
namespace UnityEngine
{
    public enum KeyCode { Space, A, D, S, F1, F2, F3, F4, F5, F6, F7 }
}
