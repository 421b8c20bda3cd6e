// Stand-in for uPromise's hidden object that runs the deferred actions' coroutines.
using UnityEngine;

namespace uPromise
{
    internal class PromiseRunner : MonoBehaviour
    {
    }
}
