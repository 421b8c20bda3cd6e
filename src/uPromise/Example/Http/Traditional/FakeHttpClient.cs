/*
 * Callback-style HTTP calls that ignore the URL and input. Because success is fixed to true, each
 * call invokes onDone synchronously with the default value of the result type and never reaches
 * onFail.
 */
using System;
using UnityEngine;

namespace uPromise.Example.Http.Traditional
{
    public class FakeHttpClient
    {
        public static void Get<T>(string url, Action<T> onDone, Action<object> onFail)
        {
            bool success = true;
            if (success) {
                // For reference types the default value passed here is null.
                onDone(default(T));
            } else {
                onFail(default(T));
            }
        }

        public static void Post<T, TResult>(string url, T input, Action<TResult> onDone, Action<object> onFail)
        {
            bool success = true;
            if (success) {
                onDone(default(TResult));
            } else {
                onFail(default(T));
            }
        }
    }
}
