/// <summary>
/// 给同一GameObject相同类型的组件添加 花瓣
/// </summary>
using UnityEngine;
using YKActionType;
using YTapping;

/// <summary>
/// Gives every YKey below this object, inactive ones included, exactly one OnGazeType using
/// LoadingBlue, replacing any existing ones.
/// </summary>
public class AddGazeType : MonoBehaviour {

    void Awake()
    {
        YKey[] kes = GetComponentsInChildren<YKey>(true);
        foreach (var ke in kes)
        {
            OnGazeType[] oldGT = ke.gameObject.GetComponents<OnGazeType>();
            foreach (var o in oldGT)
            {
                // Destroy takes effect at the end of the frame, so the old and new components
                // exist together until then.
                Destroy(o);
            }

            OnGazeType GT = ke.gameObject.AddComponent<OnGazeType>();
            GT.SetLoadingType(OnGazeType.LoadingType.LoadingBlue);
        }
    }

    /// <summary>
    /// Editor-menu version of Awake. It uses DestroyImmediate because Destroy cannot be used
    /// outside play mode.
    /// </summary>
    [ContextMenu("addGazeType")]
    void AddComs()
    {
        YKey[] kes = GetComponentsInChildren<YKey>(true);
        foreach (var ke in kes)
        {
            OnGazeType[] oldGT = ke.gameObject.GetComponents<OnGazeType>();
            foreach (var o in oldGT)
            {
                DestroyImmediate(o);
            }

            OnGazeType GT = ke.gameObject.AddComponent<OnGazeType>();
            GT.SetLoadingType(OnGazeType.LoadingType.LoadingBlue);
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
