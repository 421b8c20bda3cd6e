/*
 * Fades the screen by drawing a full-screen quad in OnPostRender whenever isFading is set, tinted
 * with a material color that DOTween animates. The static entry points find every instance in the
 * scene and start the same fade on each. Only the first instance gets the callback, so it runs
 * once. WipeMode fades run to an opaque color and back, and most of them swap the scene_Light and
 * scene_Dark object sets at the opaque midpoint. HideMainScene and ShowMainScene swap those sets
 * with no fade.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GalnetixScreenFadeOut : MonoBehaviour
{
	public GameObject[] scene_Light;
	public GameObject[] scene_Dark;
	private bool isFading;


	public enum WipeMode
	{
		White2Black,
		White2White,
		Black2Black,
		Black2White,
	}
	public Color fadeColor = new Color(0.1f,0.1f,0.1f,1.0f);
	public float fadeTime = 1.0f;
	private YieldInstruction fadeInstruction = new WaitForEndOfFrame();

	bool t=true;

	/// <summary>
	/// Created on first access of fadeMaterial with the Oculus unlit transparent color shader, and
	/// destroyed in OnDestroy.
	/// </summary>
	private Material _fademat ;
	private Material fadeMaterial
	{
		get
		{
			if(_fademat == null)
			{
				_fademat = new Material(Shader.Find("Oculus/Unlit Transparent Color"));
			}
			return _fademat;
		}
	}

	public static void FadeWhite2Black(Action callback)
	{
		FadeStatic(WipeMode.White2Black, callback);
	}

	public static void FadeBlack2White(Action callback)
	{
		FadeStatic(WipeMode.Black2White, callback);
	}

	public static void FadeBlack2Black(Action callback)
	{
		FadeStatic(WipeMode.Black2Black, callback);
	}

	/// <summary>
	/// 淡出，黑屏
	/// </summary>
	public static void FadeOutToBlack(float duration = 0.5f, Action callback=null)
	{
		FadeOutStatic(duration, callback);
		
	}
	/// <summary>
	/// 淡入，黑屏淡入
	/// </summary>
	public static void FadeInFromBlack(float duration = 0.5f, Action callback = null)
	{
		FadeInStatic(duration, callback);
	}

	/// <summary>
	/// 隐藏主场景
	/// </summary>
	public static void HideMainScene()
	{
		var fadeOutArr=FindObjectsOfType<GalnetixScreenFadeOut>();
		foreach (var fade in fadeOutArr)
		{
			fade.hideMainScene();
		}
	}

	/// <summary>
	/// 显示主场景
	/// </summary>
	public static void ShowMainScene()
	{
		var fadeOutArr = FindObjectsOfType<GalnetixScreenFadeOut>();
		foreach (var fade in fadeOutArr)
		{
			fade.showMainScene();
		}
	}

	private void Awake()
	{
	}
	void OnDestroy()
	{
		if(fadeMaterial != null)
		{
			Destroy(fadeMaterial);
		}
	}

	/// <summary>
	/// Same one-callback pattern as FadeStatic, but with the free-duration black fade-out.
	/// </summary>
	private static void FadeOutStatic(float duration, Action callback)
	{
		var arr = FindObjectsOfType<GalnetixScreenFadeOut>();
		var isFirst = true;
		foreach (var fade in arr)
		{
			if (isFirst)
			{
				fade.FadeOutSingle(duration, callback);
				isFirst = false;
			}
			else
			{
				fade.FadeOutSingle(duration, null);
			}
		}	

	}

	private static void FadeInStatic(float duration, Action callback)
	{
		var arr = FindObjectsOfType<GalnetixScreenFadeOut>();
		var isFirst = true;
		foreach (var fade in arr)
		{
			if (isFirst)
			{
				fade.FadeInSingle(duration, callback);
				isFirst = false;
			}
			else
			{
				fade.FadeInSingle(duration, null);
			}
		}
	}

	/// <summary>
	/// 淡出，黑屏
	/// </summary>
	public void FadeOutSingle(float duration, Action callback = null)
	{
		// isFading stays true after this tween ends, so the black overlay keeps drawing until
		// FadeInSingle completes and clears it.
		isFading = true;
		var startColor = new Color(1, 1, 1, 0); // white with alpha = 0
		fadeMaterial.color = startColor;
		var endColor = new Color(0, 0, 0, 0); // black with alpha = 0

		fadeMaterial.DOColor(Color.black, duration)
			.SetEase(Ease.OutCubic).OnComplete(() =>
			{
				if (callback != null)
					callback();
			});
	}
	/// <summary>
	/// 淡入，黑屏淡入
	/// </summary>
	public void FadeInSingle(float duration, Action callback = null)
	{
		isFading = true;
		var startColor = new Color(1, 1, 1, 0); // white with alpha = 0
		fadeMaterial.color = Color.black;
		var endColor = new Color(0, 0, 0, 0); // black with alpha = 0
		// Tweens from opaque black to transparent black. isFading is cleared only after the
		// callback, so the overlay draws through the whole fade-in.
		fadeMaterial.DOColor(endColor, duration)
			.SetEase(Ease.Linear)
			.OnComplete(() =>
			{
				if (callback != null)
					callback();
				isFading = false;	
				
			});
	}

	private static void FadeStatic(WipeMode wipeMode, Action callback)
	{
		var arr = FindObjectsOfType<GalnetixScreenFadeOut>();
		var isFirst = true;
		foreach (var fade in arr)
		{
			if (isFirst)
			{
				fade.FadeOut(wipeMode, callback);
				isFirst = false;
			}
			else
			{
				fade.FadeOut(wipeMode, null);
			}
		}
	}

	/// <summary>
	/// Every mode tweens to an opaque color and then back to transparent, clearing isFading only
	/// when the second tween ends. The callback runs at the opaque midpoint, while the screen is
	/// covered.
	/// </summary>
	void FadeOut(Material mat, float duration, GameObject[] startScene, GameObject[] endScene,  WipeMode wipeMode, System.Action callback=null)
	{
		if (wipeMode == WipeMode.White2Black)
		{
			isFading = true;
			var startColor = new Color(1, 1, 1, 0); // white with alpha = 0
			mat.color = startColor;
			
			var endColor = new Color(0, 0, 0, 0); // black with alpha = 0
			mat.DOColor(Color.black, duration)
				.SetEase(Ease.OutCubic)
				.OnComplete(() =>
				{
					// White2Black hides scene_Light and shows scene_Dark, because startScene and
					// endScene are scene_Light and scene_Dark here.
					ChangeScenes(startScene, endScene);
					if (callback != null)
						callback();
					mat.DOColor(endColor, duration)
						.SetEase(Ease.InCubic)
						.OnComplete(() =>
						{
							isFading = false;
						});
				});
		}
		else if(wipeMode==WipeMode.Black2White)
		{
			isFading = true;
			var startColor = new Color(0, 0, 0, 0); // black with alpha = 0
			mat.color = startColor;
			
			var endColor = new Color(1, 1, 1, 0); // white with alpha = 0
			mat.DOColor(Color.black, duration)
				.SetEase(Ease.OutCubic)
				.OnComplete(() =>
				{
					// The arguments are reversed from White2Black, so this hides scene_Dark and
					// shows scene_Light.
					ChangeScenes(endScene, startScene);
					if (callback != null)
						callback();
					mat.DOColor(endColor, duration)
						.SetEase(Ease.InCubic)
						.OnComplete(() =>
						{
							isFading = false;
						});
				});
		}
		else if (wipeMode == WipeMode.White2White)
		{
			isFading = true;
			var startColor = new Color(1, 1, 1, 0); // white with alpha = 0
			mat.color = startColor;
			
			var endColor = new Color(1, 1, 1, 1); // opaque white
			
			mat.DOColor(endColor, duration)
				.OnComplete(() =>
				{
					ChangeScenes(startScene, endScene);
					if (callback != null)
						callback();
					mat.DOColor(startColor, duration)
						.OnComplete(() =>
						{
							isFading = false;
						});
				});
		}
		else if (wipeMode == WipeMode.Black2Black)
		{
			isFading = true;
			// DOComplete first finishes any running tween on the material, so a fade already in
			// progress jumps to its end before this one starts.
			mat.DOComplete();
			var startColor = new Color(0, 0, 0, 0); // black with alpha = 0
			mat.color = startColor;
			
			var endColor = new Color(0, 0, 0, 0); // black with alpha = 0
			
			mat.DOColor(Color.black, duration)
				.OnComplete(() =>
				{
					if (callback != null)
						callback();
					// Black2Black changes no scene objects and only fades out and back in.
					mat.DOColor(endColor, duration)
						.OnComplete(() =>
						{
							isFading = false;
						});
				});
		}

	}

	/// <summary>
	/// Wipe fades always use a fixed 0.5 second duration and this component's scene arrays.
	/// </summary>
	public void FadeOut(WipeMode wipeMode, System.Action callback=null)
	{
		FadeOut(fadeMaterial, 0.5f, scene_Light, scene_Dark, wipeMode,callback);
	}
		

	/// <summary>
	/// A coroutine fade driven by frame time instead of DOTween. Alpha is elapsed/fadeTime clamped
	/// to 0..1, so with fadeTime 1 it is 0.25 after a quarter second. It uses fadeColor's RGB.
	/// </summary>
	public IEnumerator FadeOut()
	{
		var elapsedTime = 0.0f;
		fadeMaterial.color = new Color(1, 1, 1, 0); // white with alpha = 0
		var color = fadeColor;
		isFading = true;
		while(elapsedTime < fadeTime)
		{
			yield return fadeInstruction;
			elapsedTime += Time.deltaTime;
			color.a = Mathf.Clamp01(elapsedTime / fadeTime);
			fadeMaterial.color = color;
		}
		// Clearing isFading here stops OnPostRender from drawing the overlay once the coroutine
		// ends.
		isFading = false;
	}

	private void ChangeScenes(GameObject[] toHide, GameObject[] toShow)
	{
		foreach (var o in toHide)
		{
			o.SetActive(false);
		}
		foreach (var o in toShow)
		{
			o.SetActive(true);
		}
	}

	/// <summary>
	/// 隐藏主场景
	/// </summary>
	void hideMainScene()
	{
		foreach (var o in scene_Light)
		{
			o.SetActive(false);
		}
		foreach (var o in scene_Dark)
		{
			o.SetActive(true);
		}
	}

	/// <summary>
	/// 显示主场景
	/// </summary>
	void showMainScene()
	{
		foreach (var o in scene_Light)
		{
			o.SetActive(true);
		}
		foreach (var o in scene_Dark)
		{
			o.SetActive(false);
		}
	}

	/// <summary>
	/// Unity calls this after the camera renders, so the quad is drawn over the finished frame.
	/// </summary>
	void OnPostRender() {
		if (isFading == true)
		{
			fadeMaterial.SetPass(0);
			GL.PushMatrix();
			// LoadOrtho maps 0..1 to the viewport, so the unit quad below covers the whole screen.
			GL.LoadOrtho(); // Note: matrix set up for one unit
			GL.Color(fadeMaterial.color);
			GL.Begin(GL.QUADS);
			GL.Vertex3(0f, 0f, -12f); // Back
			GL.Vertex3(0f, 1f, -12f);
			GL.Vertex3(1f, 1f, -12f);
			GL.Vertex3(1f, 0f, -12f);
			GL.End();
			GL.PopMatrix();
		}
	}

}
