/*
 * Holds the video's current rotate, dimension and transcoding codes and lets six gaze buttons
 * change them. InitView stores codes from outside and relights the buttons without raising Format.
 * A click goes through Choose, which drops an unchanged pick, stores the new codes through
 * InitView and only then raises Format. Projection buttons keep the layout code, and layout
 * buttons keep the projection codes. Mark shows the stored choice by dimming the text of every
 * unchosen button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// Format picker of a local video: projection (flat, 360, 180) and layout (2D, 3D left-right,
/// 3D top-bottom). A change raises Format(rotateType, dimensionType, transcodingType).
/// </summary>
public class YKVideoFormatPanel : MonoBehaviour
{
	public VRInteractiveItem btnFlat;
	public VRInteractiveItem btn360;
	public VRInteractiveItem btn180;
	public VRInteractiveItem btn2D;
	public VRInteractiveItem btn3DLR;
	public VRInteractiveItem btn3DUD;

	public event Action<int, int, int> Format;

	// The codes the screen choice reads: rotateType 2 = 180; dimensionType 3 = 3D LR, 2 = 3D TB;
	// transcodingType 3 = flat, 1 = panorama.
	private int rotate, dimension, transcoding;

	void Awake()
	{
		btnFlat.OnClick += () => Choose(0, dimension, 3);
		btn360.OnClick += () => Choose(0, dimension, 1);
		// 180 keeps transcoding 1, yet Mark lights only 180, because both the flat and the 360
		// tests require rotate other than 2.
		btn180.OnClick += () => Choose(2, dimension, 1);
		// 2D resets only a 3D layout to 0; any other stored dimension code passes through
		// unchanged.
		btn2D.OnClick += () => Choose(rotate, Is3D ? 0 : dimension, transcoding);
		btn3DLR.OnClick += () => Choose(rotate, Constants.THREE_D_LEFT_RIGHT, transcoding);
		btn3DUD.OnClick += () => Choose(rotate, Constants.THREE_D_UP_DOWN, transcoding);
	}

	bool Is3D
	{
		get { return dimension == Constants.THREE_D_UP_DOWN || dimension == Constants.THREE_D_LEFT_RIGHT; }
	}

	public void InitView(int rotate, int dimension, int transcoding)
	{
		this.rotate = rotate;
		this.dimension = dimension;
		this.transcoding = transcoding;
		Mark();
	}

	public void ShowView()
	{
		gameObject.SetActive(true);
		Mark();
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}

	void Choose(int r, int d, int t)
	{
		if (r == rotate && d == dimension && t == transcoding)
			return;
		InitView(r, d, t);
		if (Format != null)
			Format(r, d, t);
	}

	void Mark()
	{
		Light(btnFlat, rotate != 2 && transcoding == 3);
		Light(btn360, rotate != 2 && transcoding != 3);
		Light(btn180, rotate == 2);
		Light(btn2D, !Is3D);
		Light(btn3DLR, dimension == Constants.THREE_D_LEFT_RIGHT);
		Light(btn3DUD, dimension == Constants.THREE_D_UP_DOWN);
	}

	static void Light(VRInteractiveItem button, bool on)
	{
		// Needs a Text on the button's own object; alpha 1 marks the chosen button, 0.5 the rest.
		button.GetComponent<Text>().color = new Color(1, 1, 1, on ? 1f : 0.5f);
	}
}
