/*
 * Video control panel driven by gaze. Awake finds the child buttons, texts and sliders by name,
 * and Start wires the clicks to the On* actions and to report events. Hovering the seek bar stores
 * a percent that SeekClick turns into milliseconds, while UpdateSeek polls the player every half
 * second between StartSeekUpdate and StopSeekUpdate. The panel hides itself two seconds after the
 * gaze leaves its background, and hovering the seek bar, the background or a button cancels that
 * pending hide. Hover registrations with the shared managers are added in OnEnable and removed in
 * OnDisable.
 */
using GalnetixPlayer;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

namespace WelriRex
{
	public class Gaze360Panel : AbstractControlPanel
	{
		public VRInteractiveItem btnPlay;
		public VRInteractiveItem btnPause;
		public VRInteractiveItem btnStop;
		public VRInteractiveItem btnLast;
		public VRInteractiveItem btnNext;
		public VRInteractiveItem seekBarItem;
		public VRInteractiveItem controlPanelBackground;

		/// <summary>
		/// Play, pause, stop, last and next, in that order; walked in OnEnable and OnDisable to
		/// register and remove their hover events.
		/// </summary>
		List<VRInteractiveItem> buttons = new List<VRInteractiveItem> ();
		List<Sprite> btnHoverImages = new List<Sprite> ();
		List<Sprite> btnUnhoverImages = new List<Sprite> ();
		public Text textTimeFlow, textDuration, textTitle, textCurrentPos;
		public GameObject currentPos;
		public GameObject m_showUICollider;
		public Slider seekBar, volumeBar;

		/// <summary>
		/// Video length in seconds, set by SetDuration; the seek and hover math multiplies or
		/// divides by it.
		/// </summary>
		public int duration;
		/// <summary>
		/// Fraction from 0 to 1 last reported by the seek-bar hover; SeekClick reads it.
		/// </summary>
		private float seekPercent;
		/// <summary>
		/// Found scene-wide in Awake; shown along with the panel and hidden when the gaze leaves
		/// the show collider.
		/// </summary>
		GalnetixReticle reticle;

		public Action OnPlayVideo;
		public Action OnPauseVideo;
		public Action OnStopVideo;
		public Action OnNextVideo;
		public Action OnLastVideo;

		/// <summary>
		/// Overwrites any inspector values for these fields, so the child names in the hierarchy
		/// are what count.
		/// </summary>
		protected override void Awake ()
		{
			btnPlay = transform.FindChild ("btnPlay").GetComponent<VRInteractiveItem> ();
			btnPause = transform.FindChild ("btnPause").GetComponent<VRInteractiveItem> ();
			btnStop = transform.FindChild ("btnStop").GetComponent<VRInteractiveItem> ();
			btnLast = transform.FindChild ("btnLast").GetComponent<VRInteractiveItem> ();
			btnNext = transform.FindChild ("btnNext").GetComponent<VRInteractiveItem> ();
			controlPanelBackground = transform.FindChild ("controlPanelBackground").GetComponent<VRInteractiveItem> ();

			textTimeFlow = transform.FindChild ("textTimeFlow").GetComponent<Text> ();
			textDuration = transform.FindChild ("textDuration").GetComponent<Text> ();
			textTitle = transform.FindChild ("textTitle").GetComponent<Text> ();

			textCurrentPos = transform.FindChild ("currentPos").FindChild ("textCurrentPos").GetComponent<Text> ();
			currentPos = transform.Find ("currentPos").gameObject;
			seekBarItem = transform.Find ("seekBar").GetComponent<VRInteractiveItem> ();
			seekBar = transform.FindChild ("seekBar").GetComponent<Slider> ();
			volumeBar = transform.FindChild ("volumeBar").GetComponent<Slider> ();

			buttons.Add (btnPlay);
			buttons.Add (btnPause);
			buttons.Add (btnStop);
			buttons.Add (btnLast);
			buttons.Add (btnNext);

			reticle = FindObjectOfType<GalnetixReticle> ();
		}

		protected override void Start ()
		{
			btnPlay.OnClick += BtnClickPlay;
			btnPause.OnClick += BtnClickPause;
			btnStop.OnClick += BtnClickStop;
			btnLast.OnClick += BtnClickLast;
			btnNext.OnClick += BtnClickNext;
			seekBarItem.OnClick += SeekClick;
			// Gaze leaving the show-UI collider hides the reticle.
			m_showUICollider.GetComponent<VRInteractiveItem> ().OnOut += OnColliderOut;
		}

		void OnColliderOut ()
		{
			reticle.Hide ();
		}

		public override void SeekClick ()
		{
			// With duration 200 s and seekPercent 0.25, this seeks to 0.25 * 200 * 1000 = 50000
			// ms.
			GalneTixPlayerManager.movieCtrl.SeekTo ((int)(seekPercent * duration * 1000));
			GalnetixReportManager.ReportkoovrGazeVR ("seek");
		}

		public override void StartSeekUpdate ()
		{
			// Polls immediately and then every 0.5 s; UpdateSeek is invoked by name, so renaming
			// it silently stops the polling.
			InvokeRepeating ("UpdateSeek", 0f, 0.5f);
		}

		public override void StopSeekUpdate ()
		{
			CancelInvoke ("UpdateSeek");
		}

		int flowSeconds = 0;

		protected override void UpdateSeek ()
		{
			// The player reports milliseconds, integer-divided here into whole seconds. A negative
			// position leaves the bar as it is. For example, 90500 ms gives 90 s, and with
			// duration 180 the bar moves to 0.5.
			flowSeconds = GalneTixPlayerManager.movieCtrl.GetSeekPosition () / 1000;
			if (flowSeconds < 0) {
				return;
			}
			seekBar.value = (float)flowSeconds / (float)duration;
			textTimeFlow.text = CommonUtils.formatTime (flowSeconds);
		}

		public override void ResetPanelState ()
		{
			btnPlay.gameObject.SetActive (false);
			btnPause.gameObject.SetActive (true);
		}

		/// <summary>
		/// Same button swap as BtnClickPause, but no report event is sent.
		/// </summary>
		public override void PauseOutside ()
		{
			if (OnPauseVideo != null) {
				OnPauseVideo ();
			}
			btnPlay.gameObject.SetActive (true);
			btnPause.gameObject.SetActive (false);
		}

		public override void ResumeOutside ()
		{
			if (OnPlayVideo != null) {
				OnPlayVideo ();
			}
			btnPlay.gameObject.SetActive (false);
			btnPause.gameObject.SetActive (true);
		}

		/// <summary>
		/// The buttons swap even when no handler is set; the report is sent only when one is.
		/// </summary>
		protected override void BtnClickPlay ()
		{
			if (OnPlayVideo != null) {
				OnPlayVideo ();
				GalnetixReportManager.ReportkoovrGazeVR ("play");
			}
			btnPlay.gameObject.SetActive (false);
			btnPause.gameObject.SetActive (true);
		}

		protected override void BtnClickPause ()
		{
			if (OnPauseVideo != null) {
				OnPauseVideo ();
				GalnetixReportManager.ReportkoovrGazeVR ("pause");
			}
			btnPlay.gameObject.SetActive (true);
			btnPause.gameObject.SetActive (false);
		}

		protected override void BtnClickStop ()
		{
			if (OnStopVideo != null) {
				OnStopVideo ();
				GalnetixReportManager.ReportkoovrGazeVR ("quit");
			}
		}

		protected override void BtnClickLast ()
		{
			if (OnLastVideo != null) {
				OnLastVideo ();
				GalnetixReportManager.ReportkoovrGazeVR ("previous");
			}
		}

		protected override void BtnClickNext ()
		{
			if (OnNextVideo != null) {
				OnNextVideo ();
				GalnetixReportManager.ReportkoovrGazeVR ("next");
			}
		}

		public override void SetTitle (string t)
		{
			textTitle.text = t;
		}

		public override void SetDuration (int seconds)
		{
			duration = seconds;
			textDuration.text = CommonUtils.formatTime (seconds);
		}

		public override void SetTitleAndDuration (string t, int seconds)
		{
			SetTitle (t);
			SetDuration (seconds);
		}


		/// <summary>
		/// Cancels any pending auto-hide first, even when the panel is already visible and the
		/// method then returns. Otherwise it places the panel 4 units ahead of the tracking camera
		/// and 0.2 lower, turned to the camera's pitch and yaw.
		/// </summary>
		public override void ShowView ()
		{	
			CancelInvoke ("HideView");
			if (gameObject.activeSelf) {
				return;
			}
				
			Transform t = PlatformManager.instance.getTrackingCameraTransform ();
			ShowControl (transform.parent, t.position + t.forward * 4, transform.localScale, t.eulerAngles);
			reticle.Show ();
			GalnetixReportManager.ReportkoovrGazeVR ("active");
		}

		public override void HideReticle ()
		{
			reticle.Hide ();
		}


		protected override void ShowControl (Transform parent, Vector3 pos, Vector3 localScale, Vector3 angle)
		{
			gameObject.SetActive (true);
			transform.SetParent (parent);
			transform.position = pos - Vector3.up * 0.2f;
			transform.localScale = localScale;
			transform.rotation = Quaternion.identity;
			// Rotation is reset to identity first, so Rotate applies the angles absolutely; the z
			// passed is identity's z component, 0.
			transform.Rotate (new Vector3 (angle.x, angle.y, transform.rotation.z));

		}

		//用于眼控的方式显示。
		public override void ShowControlForGaze ()
		{
			// Yaw follows the camera, but pitch is fixed at 30 degrees and roll at 0. The panel
			// sits 2.4 units along the camera's horizontal forward at world height -0.2. The show
			// collider is turned off while the panel is up.
			CancelInvoke ("HideView");
			Transform t = PlatformManager.instance.getTrackingCameraTransform ();

			Vector3 eulerAngles = t.eulerAngles;
			Vector3 angle = transform.eulerAngles;
			transform.eulerAngles = new Vector3 (30, eulerAngles.y, 0);
			Vector3 forward = t.forward;
			Vector3 forwardH = Vector3.Normalize (new Vector3 (forward.x, 0, forward.z));
			transform.position = new Vector3 (
				t.position.x + forwardH.x * 2.4f, -0.2f, t.position.z + forwardH.z * 2.4f
			);
			gameObject.SetActive (true);
			this.m_showUICollider.SetActive (false);
			reticle.Show ();
			GalnetixReportManager.ReportkoovrGazeVR ("active");
		}

		/// <summary>
		/// The show collider comes back only when PLAY_SCENE is set.
		/// </summary>
		public override void HideView ()
		{
			Invoke ("HideReticle", 0.2f);
			gameObject.SetActive (false);
			if (GalneTixPlayerManager.PLAY_SCENE)
				m_showUICollider.SetActive (true);
		}

		/// <summary>
		/// For example, duration 180 and percent 0.5 format 90 seconds.
		/// </summary>
		protected override string ComputeCurrentByPercent (float percent)
		{
			return CommonUtils.formatTime ((int)(duration * percent));
		}

		protected override void OnEnable ()
		{
			// Relies on Awake having filled buttons and seekBar, which Unity runs before the first
			// OnEnable. OnDisable removes the same GameObjects, so each enable and disable stays
			// paired.
			SingletonMono<SliderHoverManager>.Instance.RegisterSliderHoverEvent (seekBar.gameObject, sliderHoverCallBack, sliderUnhoverCallBack);
			SingletonMono<PanelHoverManager>.Instance.RegisterPanelHoverEvent (controlPanelBackground.gameObject, ControlPanelHoverCallBack, ControlPanelUnhoverCallBack, controlPanelBackground.gameObject.name);
			foreach (VRInteractiveItem button in buttons) {
				SingletonMono<PanelHoverManager>.Instance.RegisterPanelHoverEvent (button.gameObject, ButtonHoverCallBack, ButtonUnhoverCallBack, button.gameObject.name);	
			}
		}

		protected override void OnDisable ()
		{
			SingletonMono<SliderHoverManager>.Instance.RemoveSliderHoverEvent (seekBar.gameObject);
			SingletonMono<PanelHoverManager>.Instance.RemovePanelHoverEvent (controlPanelBackground.gameObject);
			foreach (VRInteractiveItem button in buttons) {
				SingletonMono<PanelHoverManager>.Instance.RemovePanelHoverEvent (button.gameObject);
			}
		}


		protected override void sliderHoverCallBack (float percent)
		{
			seekPercent = percent;	
			currentPos.SetActive (true);
			textCurrentPos.text = ComputeCurrentByPercent (percent);
			float width = seekBar.GetComponent<RectTransform> ().rect.width;
			Vector3 currentPosition = currentPos.transform.localPosition;
			// The slider is centred on x, so percent 0 maps to -width/2 and 1 to +width/2; with
			// width 400 and percent 0.25, x is -100.
			currentPos.transform.localPosition = new Vector3 (width * percent - width / 2, currentPosition.y, currentPosition.z);
			CancelInvoke ("HideView");
		}

		protected override void sliderUnhoverCallBack ()
		{
			currentPos.SetActive (false);
		}

		protected override void ControlPanelHoverCallBack (string name)
		{
			CancelInvoke ("HideView");
		}

		protected override void ControlPanelUnhoverCallBack (string name)
		{
			// Hovering any tracked part cancels this two-second timer, so the panel stays up while
			// it is gazed at.
			Invoke ("HideView", 2);
		}

		protected override void ButtonHoverCallBack (string name)
		{
			CancelInvoke ("HideView");
			for (int i = 0; i < buttons.Count; i++) {
				if (buttons [i].gameObject.name == name) {

				}
			}
		}

		protected override void ButtonUnhoverCallBack (string name)
		{
			for (int i = 0; i < buttons.Count; i++) {
				if (buttons [i].gameObject.name == name) {

				}
			}
		}

		//显示UICollider
		public void ShowUICollider ()
		{
			// Brings back the collider that reopens the panel, but only when PLAY_SCENE is set;
			// HideUICollider turns it off unconditionally.
			if (GalneTixPlayerManager.PLAY_SCENE) {
				this.m_showUICollider.SetActive (true);
			}
		}

		//隐藏UICollider
		public void HideUICollider ()
		{
			this.m_showUICollider.SetActive (false);
		}
	}

}
