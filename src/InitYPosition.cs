/*
 * On start, moves this object to world height PosY, using its RectTransform when present,
 * otherwise the plain transform.
 */
using UnityEngine;

public class InitYPosition : MonoBehaviour
{
	public float PosY=0.05f;

	// Use this for initialization
	void Start ()
	{
		RectTransform rect = GetComponent<RectTransform>();
		if (rect != null)
			rect.position = new Vector3 (rect.position.x, PosY, rect.position.z);
		else
			transform.position = new Vector3 (transform.position.x, PosY, transform.position.z);
	}
}
