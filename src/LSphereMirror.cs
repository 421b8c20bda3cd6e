/*
 * At start, maps the sphere's UVs to the left half of the frame when the parent's name contains
 * LR. Otherwise it maps them to the top half, so v 0 becomes 0.5 and v 1 stays 1.
 */
using UnityEngine;

public class LSphereMirror : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
        MirrorVideo();	
	}

    private void MirrorVideo() {
        Vector2[] UV = transform.GetComponent<MeshFilter>().mesh.uv;
		if(transform.parent.name.Contains("LR"))
		{
			for(int i=0;i<UV.Length;i++)
			{
				UV[i] = new Vector2(UV[i].x / 2.0f,UV[i].y);
			}
		}
		else
		{
			for(int i=0;i<UV.Length;i++)
			{
				UV[i] = new Vector2(UV[i].x,0.5f + UV[i].y / 2.0f);
			}
		}
		transform.GetComponent<MeshFilter>().mesh.uv = UV;
    }
}
