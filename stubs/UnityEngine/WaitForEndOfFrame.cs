// Stand-in for UnityEngine.WaitForEndOfFrame: resumes after the frame's LateUpdate and OnPostRender.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
