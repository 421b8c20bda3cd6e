/*
 * Unity component whose constructor, Start and Update all do nothing.
 */
using UnityEngine;
using WelriRex;

public class PageHoldingToast : MonoBehaviour
{
	public PageHoldingToast()
	{

	}

	void Start()
	{

	}

	void Update()
	{

	}
}
