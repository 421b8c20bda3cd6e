// Stand-in for uPromise's Deferred<T>: the write side of a Promise<T>.
namespace uPromise
{
    public class Deferred<T>
    {
        readonly Promise<T> promise = new Promise<T>();

        public Promise<T> Promise { get { return promise; } }

        public void Resolve(T value)
        {
            promise.Resolve(value);
        }
    }
}
