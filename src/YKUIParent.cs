using UnityEngine;

/// <summary>
/// Base of the app's own UI components.
/// </summary>
public class YKUIParent : MonoBehaviour
{
}
