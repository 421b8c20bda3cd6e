// Stand-in for uPromise's PromiseFactory: runs a deferred action after a delay of frame time.
using System;
using System.Collections;
using UnityEngine;

namespace uPromise
{
    public static class PromiseFactory
    {
        static PromiseRunner runner;

        public static Promise<T> StartNewDeferred<T>(Action<Deferred<T>> action, float delay)
        {
            Deferred<T> deferred = new Deferred<T>();
            if (runner == null)
            {
                GameObject go = new GameObject("[uPromise]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<PromiseRunner>();
            }
            runner.StartCoroutine(Run(() => action(deferred), delay));
            return deferred.Promise;
        }

        static IEnumerator Run(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
    }
}
