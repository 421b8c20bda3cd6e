/*
 * Passes a path straight to Resources.Load; a missing asset yields null.
 */
using UnityEngine;

public static class ResManager
{
    public static Object Load(string path)
    {
        return Resources.Load(path);
    }
}
