using UnityEngine;

/// <summary>
/// While started, the object turns with the head, around the head, as if fixed to it;
/// ResetRotation puts it back where it was.
/// </summary>
public class RotateWithCamera : MonoBehaviour
{
	private bool following = false;
	private Vector3 ownPosition;
	private Quaternion ownRotation;
	private Quaternion headStart;

	public void StartRotationWithCamera()
	{
		if (following)
			return;
		ownPosition = transform.position;
		ownRotation = transform.rotation;
		headStart = PlatformManager.instance.getTrackingCameraTransform().rotation;
		following = true;
	}

	public void ResetRotation()
	{
		if (!following)
			return;
		following = false;
		transform.position = ownPosition;
		transform.rotation = ownRotation;
	}

	void LateUpdate()
	{
		if (!following)
			return;
		Transform head = PlatformManager.instance.getTrackingCameraTransform();
		Quaternion turn = head.rotation * Quaternion.Inverse(headStart);
		transform.position = head.position + turn * (ownPosition - head.position);
		transform.rotation = turn * ownRotation;
	}
}
