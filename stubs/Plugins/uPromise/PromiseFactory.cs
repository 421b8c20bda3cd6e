// Stand-in for uPromise's PromiseFactory: runs a deferred action after a delay of frame time.
using System;
using System.Collections;
using UnityEngine;

namespace uPromise
{
    public static class PromiseFactory
    {
        static MonoBehaviour runner;   // the hidden object that runs the actions' coroutines

        public static Promise<T> StartNewDeferred<T>(Action<Promise<T>> action, float delay)
        {
            Promise<T> promise = new Promise<T>();
            if (runner == null)
            {
                GameObject go = new GameObject("[uPromise]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<MonoBehaviour>();
            }
            runner.StartCoroutine(Run(() => action(promise), delay));
            return promise;
        }

        static IEnumerator Run(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            action();
        }
    }
}
