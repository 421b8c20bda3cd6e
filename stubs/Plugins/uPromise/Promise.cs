// Stand-in for uPromise's Promise: the read side of a deferred result.
namespace uPromise
{
    public class Promise
    {
        public bool IsResolved { get; protected set; }
    }
}
