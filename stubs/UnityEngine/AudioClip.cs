// Stand-in for UnityEngine.AudioClip (no audio data; there is no sound).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }
}
