/*
 * Like LPlane, but with UD in the parent's name v is scaled into the top half, so 0 becomes
 * 0.50417 and 1 becomes 1.0. Otherwise u is halved to use the left half.
 */
using UnityEngine;

public class LPyramid : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector2[] UV = transform.GetComponent<MeshFilter>().mesh.uv;
		if(transform.parent.name.Contains("UD"))
		{
			for(int i=0;i<UV.Length;i++)
			{
				UV[i] = new Vector2(UV[i].x,0.50416666f + UV[i].y / 2.0f * 0.9916667f);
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
