/*
 * Animates a gaze-fill effect on an Image's material. OnPointerIn moves the object to a target,
 * tweens its scale, shows the image and starts a GAZE_TIME timer. Each frame that timer drives
 * _OffsetY, _ScaleX and _OffsetX until the image is hidden. OnPointerOut tweens the scale back and
 * fades _Alpha over FADE_TIME before resetting, and the image is hidden after half a second. The
 * A, S and D keys call the same entry points, using objects found by name.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

[ExecuteInEditMode]
public class WaterEffect : MonoBehaviour
{
	public Material material;
	public float GAZE_TIME = 2f;
	public float SCALE_SCALE = 1.25f;
	public float GROW_TIME = 0.7f;
	public float FADE_TIME = 0.5f;
	private float timer;
	private float fade_timer;
	private bool waiting = false;
	private bool fading = false;
	private Image image;

	// Use this for initialization
	void Start ()
	{
		image = gameObject.GetComponent<Image> ();
		waiting = false;
		timer = 0;
	}

	private void StartTimer ()
	{
		timer = 0;
		waiting = true;
		fade_timer = 0;
		fading = false;
		material.SetFloat ("_Alpha", 1);
	}

	private void EndTimer ()
	{
		timer = 0;
		waiting = false;
		material.SetFloat ("_OffsetY", 1);
	}

	private void FadeWater ()
	{
		fading = true;
		fade_timer = 0;
		waiting = false;
	}

	void Update ()
	{
		if (fading) {
			if (fade_timer <= FADE_TIME) {
				fade_timer += Time.deltaTime;
				material.SetFloat ("_Alpha", (1 - fade_timer / FADE_TIME));
			}
			if (fade_timer > FADE_TIME) {
				fade_timer = 0;
				fading = false;
				Reset ();
			}
		}
		// This is checked before the timer step, so the image hides one frame after the timer
		// passes GAZE_TIME.
		if (timer > GAZE_TIME && waiting) {
			HideWater ();
			waiting = false;
		}


		if (timer <= GAZE_TIME && waiting) {
			timer += Time.deltaTime;
			material.SetFloat ("_OffsetY", 1 - (timer / GAZE_TIME));
			float scaleX;
			float offsetX = timer / 2;
			// GROW_TIME is a fraction of GAZE_TIME. With 2 and 0.7 the scale grows until 1.4
			// seconds, then shrinks to 0 at 2 seconds. Both formulas give 0.875 at the switch when
			// SCALE_SCALE is 1.25.
			if (timer < GAZE_TIME * GROW_TIME) {
				scaleX = (timer / GAZE_TIME) * SCALE_SCALE;
				offsetX = timer / 2;
			} else {
				scaleX = (1 - timer / GAZE_TIME) * (GROW_TIME / (1 - GROW_TIME)) * SCALE_SCALE;
				offsetX = (timer / 2) * 2.5f;
			}
			material.SetFloat ("_ScaleX", scaleX * 0.5f);
			material.SetFloat ("_OffsetX", offsetX);
		}


		if (Input.GetKeyDown (KeyCode.A)) {
			print ("U have input A");
			OnPointerIn (GameObject.Find ("PlayBtn"), 1);
		}
		if (Input.GetKeyDown (KeyCode.D)) {
			print ("U have input D");
			OnPointerOut ();
		}
		if (Input.GetKeyDown (KeyCode.S)) {
			print ("U have input S");
			OnPointerIn (GameObject.Find ("LockBtn"), 1);
		}
	}

	private void Reset ()
	{
		timer = 0;
		fade_timer = 0;
		waiting = false;
		fading = false;
		material.SetFloat ("_OffsetY", 1);
		material.SetFloat ("_Alpha", 1);
	}

	public void OnPointerIn (GameObject target, float scale)
	{
		// Cancels a HideWater still pending from an earlier OnPointerOut, so a new gaze is not
		// hidden mid-run.
		CancelInvoke ("HideWater");
		gameObject.transform.localPosition = target.transform.localPosition;
		gameObject.transform.DOScale (scale, 0.5f); 
		ShowWater ();
		StartTimer ();
	}

	public void OnPointerOut ()
	{
		gameObject.transform.DOScale (1, 0.5f);
		FadeWater ();
		// The delay matches the 0.5 second scale tween; the alpha fade runs separately for
		// FADE_TIME.
		Invoke ("HideWater", 0.5f);
	}

	private void HideWater ()
	{
		image.enabled = false;
	}

	private void ShowWater ()
	{
		image.enabled = true;
	}

	void OnDisable ()
	{
		Reset ();
	}

}
