// Stand-in for uPromise's Promise<T>: a value that arrives later; Done callbacks run once it is resolved.
using System;
using System.Collections.Generic;

namespace uPromise
{
    public class Promise<T>
    {
        readonly List<Action<T>> callbacks = new List<Action<T>>();
        bool resolved;
        T value;

        public Promise<T> Done(Action<T> callback)
        {
            if (resolved) callback(value);
            else callbacks.Add(callback);
            return this;
        }

        public void Resolve(T value)
        {
            if (resolved) return;
            this.value = value;
            resolved = true;
            foreach (Action<T> callback in callbacks) callback(value);
            callbacks.Clear();
        }
    }
}
