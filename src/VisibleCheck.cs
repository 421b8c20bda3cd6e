using UnityEngine;

public class VisibleCheck : MonoBehaviour {
    /// <summary>
    /// Starts true. After a disable or going invisible, it becomes true again only on the next
    /// render callback.
    /// </summary>
    public bool isRendering = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnDisable() {
        isRendering = false;
    }

    void OnBecameInvisible() {
        isRendering = false;
    }

    void OnBecameVisible() {
        isRendering = true;
    }

    void OnWillRenderObject() {
        isRendering = true;
    }
}
