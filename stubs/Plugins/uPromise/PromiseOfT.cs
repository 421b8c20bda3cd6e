// Stand-in for uPromise's Promise<T>: a value that arrives later; Done callbacks run once it does.
using System;
using System.Collections.Generic;

namespace uPromise
{
    public class Promise<T> : Promise
    {
        readonly List<Action<T>> callbacks = new List<Action<T>>();

        public T Value { get; private set; }

        public Promise<T> Done(Action<T> callback)
        {
            if (IsResolved) callback(Value);
            else callbacks.Add(callback);
            return this;
        }

        internal void Resolve(T value)
        {
            if (IsResolved) return;
            Value = value;
            IsResolved = true;
            foreach (Action<T> callback in callbacks) callback(value);
            callbacks.Clear();
        }
    }
}
