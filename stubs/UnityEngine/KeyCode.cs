// Stand-in for UnityEngine.KeyCode (the keys the app reads).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        F1 = 282, F2, F3, F4, F5, F6, F7,
    }
}
