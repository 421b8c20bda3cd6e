/*
 * Singleton MonoBehaviour with a Text field and a log method taking a string.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPanel : SingletonMono<DebugPanel>{

	
    Text txt;
	// Use this for initialization
	void Start () {
      
    }

    public void log(string s)
    {
        GameObject ui;
    }
}
