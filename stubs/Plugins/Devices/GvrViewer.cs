// Stand-in for the Google VR SDK's GvrViewer: no headset here, so recentering only logs.
using UnityEngine;

public class GvrViewer
{
    static GvrViewer instance;

    public static GvrViewer Instance
    {
        get { return instance ?? (instance = new GvrViewer()); }
    }

    public void Recenter()
    {
        Debug.Log("GvrViewer: recenter");
    }
}
