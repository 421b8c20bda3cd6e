/*
 * Makes a UI element react to gaze events from VRInteractiveItem. Gaze-in moves it slightly toward
 * a fixed head point, swaps to the hover sprite, raises the backdrop alpha and forces icon and
 * text to full alpha. Gaze-out undoes each of these. A click plays a move and alpha pulse that
 * returns to the state it started from. Awake derives the alpha levels from buttonType and
 * AlphaStep, and the hover and click positions are worked out on first gaze-in. Each tween first
 * calls DOComplete so the previous tween ends at its final value before the new one starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
///     This simple class makes any game object VR Interactive, so that when the user gazes upon it
///     the program perform action.
/// </summary>
[RequireComponent(typeof(VRInteractiveItem))]
public class YKVRButton : MonoBehaviour
{
	private const float PositionStep = 0.02f;
	private const float Duration = 0.4f;

	private VRInteractiveItem interactiveItem;
	private Vector3 normalPosition;
	private Vector3 hoverPosition;
	private Vector3 clickPosition;
	private bool isHideHover;
	/// <summary>
	/// Set once ResetPosition has computed the hover and click targets. Position tweens on click
	/// and gaze-out wait for it.
	/// </summary>
	private bool isInit;


	[Tooltip("按钮类型,正常一个图片的按钮,初始状态没有背板,初始状态有透明背板")] public YKVRButton.ButtonType buttonType;
	public bool LerpAlpha = true;
	public float AlphaStep = .1f;
	public bool LerpPosition = true;
	public bool LerpSprite;
	public Sprite NormalImg;
	public Sprite HoverImg;
	public Sprite ClickImg;
	[HideInInspector] public Color NormalColor;
	[HideInInspector] public Color HoverColor;
	[HideInInspector] public Color ClickColor;
	[Tooltip("委托管理的icon，无论初始什么透明度，hover都变1")]public Image ButtonIcon;
	private Color InitIconColor;
	[Tooltip("委托管理的text，无论初始什么透明度，hover都变1")]public Text ButtonText;
	private Color InitTextColor;


	public Image ImageDisplay;

	public enum ButtonType
	{
		NORMAL,
		NO_BACKGROUND,
		ALPHA_BACKGROUD
	}

	/// <summary>
	/// Unity calls Reset when the component is added or reset in the editor. It ensures a
	/// VRInteractiveItem exists and picks up the Image and its sprite.
	/// </summary>
	private void Reset()
	{
		if (!gameObject.GetComponent<VRInteractiveItem>())
		{
			gameObject.AddComponent<VRInteractiveItem>();
		}

		var image = gameObject.GetComponent<Image>();
		if (image)
		{
			ImageDisplay = image;
			NormalImg = ImageDisplay.sprite;
		}
		else
		{
			ImageDisplay = null;
		}
	}

	/// <summary>
	///     禁止除了interactiveItem的所有碰撞盒可以用，目的是放置translate时还能触发gazein事件。
	/// </summary>
	private void DisableCollider()
	{
		Collider[] colliders = GetComponents<Collider>();
		foreach (Collider c in colliders)
		{
			c.enabled = false;
		}
	}

	private void EnableCollider()
	{
		Collider[] colliders = GetComponents<Collider>();
		foreach (Collider c in colliders)
		{
			c.enabled = true;
		}
	}

	private void Awake()
	{
		DisableCollider();
		Invoke("EnableCollider", 0.2f);

		interactiveItem = GetComponent<VRInteractiveItem>();
		interactiveItem.OnOver += OnGazeIn;
		interactiveItem.OnOut += OnGazeOut;
		interactiveItem.OnClick += OnClick;

		if (ImageDisplay == null)
		{
			ImageDisplay = gameObject.GetComponent<Image>();
		}

		//set alpha color values
		if (LerpAlpha)
		{
			// Example with AlphaStep 0.1: ALPHA_BACKGROUD gives normal, hover and click alphas
			// 0.1, 0.2 and 0.3, and NO_BACKGROUND gives 0, 0.1 and 0.2.
			if (buttonType == ButtonType.NO_BACKGROUND)
			{
				NormalColor = new Color(1.0f, 1.0f, 1.0f, 0);
			}
			else if (buttonType == ButtonType.ALPHA_BACKGROUD)
			{
				NormalColor = new Color(1.0f, 1.0f, 1.0f, AlphaStep);
			}
			else
			{
				Debug.LogError("如果type为NORMAL， 不应该使lerpAlpha为true");
				LerpAlpha = false;
			}

			HoverColor = new Color(1.0f, 1.0f, 1.0f, NormalColor.a + AlphaStep);
			ClickColor = new Color(1.0f, 1.0f, 1.0f, HoverColor.a + AlphaStep);
		}

		//a normal button must set normal Image
		if (NormalImg != null)
		{
			// A NormalImg set in the inspector overrides the Image's sprite, so ImageDisplay must
			// exist in that case.
			ImageDisplay.sprite = NormalImg;
		}
		else if (ImageDisplay != null)
		{
			NormalImg = ImageDisplay.sprite;
		}

		if (LerpAlpha)
		{
			ImageDisplay.color = NormalColor;
			// With NO_BACKGROUND the normal alpha is 0, so the Image starts disabled.
			checkImageDisplay(ImageDisplay);
		}

		if (ButtonIcon != null)
		{
			InitIconColor = ButtonIcon.color;
		}

		if (ButtonText != null)
		{
			InitTextColor = ButtonText.color;
		}
	}

	private void ResetPosition()
	{
		// World-space point that hover and click moves approach.
		Vector3 centerHeadCamera = new Vector3(0f, 1.5f, 0f);
		transform.DOComplete();
		normalPosition = gameObject.transform.position;

		// Lerp at 0.98 and 0.96 pulls the button 2% and 4% of its distance toward the head point.
		// A button at (0, 1.5, 2) gets hover (0, 1.5, 1.96) and click (0, 1.5, 1.92).
		hoverPosition = Vector3.Lerp(centerHeadCamera, normalPosition, 0.98f);
		clickPosition = Vector3.Lerp(centerHeadCamera, normalPosition, 0.96f);

		// Targets are stored in parent space because DOLocalMove takes local positions. The button
		// therefore needs a parent transform.
		normalPosition = transform.parent.InverseTransformPoint(normalPosition);
		hoverPosition = transform.parent.InverseTransformPoint(hoverPosition);
		clickPosition = transform.parent.InverseTransformPoint(clickPosition);
	}

	private void OnClick()
	{
		if (LerpPosition && isInit)
		{
			DoLerpPosition(clickPosition, 0.2f, true);
		}

		if (LerpSprite)
		{
			DoLerpImg(ClickImg, 0.2f);
		}

		if (LerpAlpha)
		{
			DoLerpColor(ClickColor, 0.2f, true);
		}
	}

	private void OnGazeIn()
	{
		// isHideHover blocks only gaze-in effects. Gaze-out and click still run.
		if (isHideHover)
		{
			return;
		}
		if (LerpPosition)
		{
			if (!isInit)
			{
				ResetPosition();
				isInit = true;
			}
			DoLerpPosition(hoverPosition, 0.2f);
		}

		if (LerpSprite)
		{
			DoLerpImg(HoverImg, 0.2f);
		}

		if (LerpAlpha)
		{
			DoLerpColor(HoverColor, 0.2f);
		}
		
		if (ButtonIcon != null)
		{
			ButtonIcon.color=new Color(InitIconColor.r,InitIconColor.g,InitIconColor.b,1);
		}

		if (ButtonText != null)
		{
			ButtonText.color=new Color(InitTextColor.r,InitTextColor.g,InitTextColor.b,1);
		}
	}

	private void OnGazeOut()
	{
		if (LerpPosition && isInit)
		{
			DoLerpPosition(normalPosition, 0.2f);
		}

		if (LerpSprite)
		{
			DoLerpImg(NormalImg, 0.2f);
		}

		if (LerpAlpha)
		{
			DoLerpColor(NormalColor, 0.2f);
		}

		if (ButtonIcon != null)
		{
			ButtonIcon.color=InitIconColor;
		}

		if (ButtonText != null)
		{
			ButtonText.color=InitTextColor;
		}
	}

	private void DoLerpImg(Sprite newImg, float duration)
	{
		// Fades the image to transparent, swaps the sprite, then fades to opaque white. A null
		// sprite leaves the image transparent.
		ImageDisplay.DOColor(new Color(1, 1, 1, 0), duration).OnComplete(() =>
		{
			if (newImg != null)
			{
				ImageDisplay.DOComplete();
				ImageDisplay.sprite = newImg;
				ImageDisplay.DOColor(Color.white, duration);
			}
			else
			{
				return;
			}
		});
	}

	private void DoLerpPosition(Vector3 pos, float duration, bool lerpBack = false)
	{
		transform.DOComplete();
		//try to kill running tweener if exist

		if (lerpBack)
		{
			// Read after DOComplete, so this is the end point of any earlier move. The pulse then
			// returns there.
			Vector3 originPos = transform.localPosition;
			gameObject.transform.DOLocalMove(pos, duration).OnComplete(() =>
			{
				gameObject.transform.DOLocalMove(originPos, duration);
			});
		}
		else
		{
			gameObject.transform.DOLocalMove(pos, duration);
		}
	}

	/// <summary>
	///     try to kill running tweener and turn on image
	/// </summary>
	/// <param name="end"></param>
	/// <param name="duration"></param>
	private void DoLerpColor(Color end, float duration, bool lerpBack = false)
	{
		// The Image is re-enabled first, because checkImageDisplay may have turned it off at alpha
		// 0.
		showImageDisplay(ImageDisplay);
		ImageDisplay.DOComplete();

		if (lerpBack)
		{
			Color originColor = ImageDisplay.color;
			ImageDisplay.DOColor(end, duration).OnComplete(() =>
			{
				ImageDisplay.DOColor(originColor, duration);
				checkImageDisplay(ImageDisplay);
			});
		}
		else
		{
			ImageDisplay.DOColor(end, duration).OnComplete(() =>
			{
				checkImageDisplay(ImageDisplay);
			});
		}
	}

	/// <summary>
	///     for performance turn off image if a.==0
	/// </summary>
	/// <param name="ImageDisplay"></param>
	private void checkImageDisplay(Image ImageDisplay)
	{
		// An exact zero test, so only a fully transparent color disables the Image.
		if (ImageDisplay.color.a == 0)
		{
			ImageDisplay.enabled = false;
		}
	}

	private void showImageDisplay(Image ImageDisplay)
	{
		ImageDisplay.enabled = true;
	}

	/// <summary>
	/// While true, gaze-in does nothing.
	/// </summary>
	public void setHideHover(bool hideHover)
	{
		isHideHover = hideHover;
	}
}
