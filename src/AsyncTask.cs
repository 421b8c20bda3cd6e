/*
 * Runs coroutines one after another on the singleton's MonoBehaviour. StartCoroutineOneByOne
 * queues a task, marks it unfinished in coMap, and starts the AyncSchedule loop if none is
 * running. AyncSchedule runs each queued task to completion before dequeuing the next and then
 * marks it finished. The returned coroutine runs WaitTask, which ends once that mark is set, so
 * callers can yield on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AsyncTask : SingletonMono<AsyncTask>
{
    private static Dictionary<IEnumerator, bool> coMap = new Dictionary<IEnumerator, bool>();
    private static Queue<IEnumerator> coQueue = new Queue<IEnumerator>();
    private static bool running = false;

    public static Coroutine StartCoroutineEx(IEnumerator co)
    {
        return Instance.StartCoroutine(co);
    }

    public static void StopCoroutineEx(Coroutine co)
    {
        Instance.StopCoroutine(co);
    }

    //任务队列 ok
    public static Coroutine StartCoroutineOneByOne(IEnumerator co)
    {
        coQueue.Enqueue(co);
        // Dictionary.Add throws if the same IEnumerator is queued again while its entry still
        // exists.
        coMap.Add(co, false);
        if (!running)
        {
            running = true;
            Instance.StartCoroutine(AyncSchedule());
        }
        return StartCoroutineEx(WaitTask(co));
    }

    //等待任务完成 ok
    static IEnumerator WaitTask(IEnumerator co)
    {
        while (true)
        {
            // A missing entry also counts as finished, and removing it here keeps coMap from
            // growing.
            if (!coMap.ContainsKey(co) || coMap[co])
            {
                coMap.Remove(co);
                yield break;
            }
            else
            {
                yield return null;
            }
        }
    }

    //任务执行器 ok
    static IEnumerator AyncSchedule()
    {

        while (true)
        {
            if (coQueue.Count > 0)
            {
                var co = coQueue.Dequeue();
                yield return Instance.StartCoroutine(co);
                if (coMap.ContainsKey(co))
                {
                    coMap[co] = true;
                }
            }
            else
            {
                // Clearing the flag lets the next enqueue start a fresh scheduler loop.
                running = false;
                break;
            }
        }
    }
}
