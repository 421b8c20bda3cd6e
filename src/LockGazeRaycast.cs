using UnityEngine;

/// <summary>
/// Gaze mode, view locked: the unlock button shows only while the gaze rests on the unlock panel,
/// so the locked picture stays clear.
/// </summary>
public class LockGazeRaycast : MonoBehaviour
{
	public bool isLocking = false;

	private UnlockScreenPanel unlockPanel;

	void Update()
	{
		if (!isLocking)
			return;
		if (unlockPanel == null)
			unlockPanel = FindObjectOfType<UnlockScreenPanel>();
		if (unlockPanel == null)
			return;

		Transform head = PlatformManager.instance.getTrackingCameraTransform();
		RaycastHit hit;
		bool onPanel = false;
		if (Physics.Raycast(new Ray(head.position, head.forward), out hit))
		{
			for (Transform t = hit.transform; t != null && !onPanel; t = t.parent)
				onPanel = t == unlockPanel.transform;
		}
		if (onPanel)
			unlockPanel.ShowButton();
		else
			unlockPanel.HideButton();
	}
}
