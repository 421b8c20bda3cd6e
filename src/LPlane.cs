/*
 * Remaps the plane's UVs once at start to one half of a stereo frame: the top half when the
 * parent's name contains UD, otherwise the left half.
 */
using UnityEngine;

public class LPlane : MonoBehaviour {
	void Start() {
		Vector2[] UV = transform.GetComponent<MeshFilter>().mesh.uv;
		if(transform.parent.name.Contains("UD"))
		{
			for(int i=0;i<UV.Length;i++)
			{
				UV[i] = new Vector2(UV[i].x,0.5f + UV[i].y / 2.0f);
			}
		}
		else
		{
			for(int i=0;i<UV.Length;i++)
			{
				UV[i] = new Vector2(UV[i].x / 2.0f,UV[i].y);
			}
		}
		transform.GetComponent<MeshFilter>().mesh.uv = UV;
		
	}
}
