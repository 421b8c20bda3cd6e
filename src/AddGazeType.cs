/// <summary>
/// 给同一GameObject相同类型的组件添加 花瓣
/// </summary>
using UnityEngine;
using YKActionType;
using YTapping;

/// <summary>
/// Rebuilds the gaze component on every YKey below this object, both at run time and from an editor
/// menu command.
/// </summary>
public class AddGazeType : MonoBehaviour {

    /// <summary>
    /// For each YKey under this object, inactive ones included, removes every OnGazeType on the
    /// key's GameObject and adds one new OnGazeType set to LoadingBlue, so each key ends up with a
    /// single fresh component.
    /// </summary>
    void Awake()
    {
        YKey[] keys = GetComponentsInChildren<YKey>(true);
        foreach (var key in keys)
        {
            OnGazeType[] oldGT = key.gameObject.GetComponents<OnGazeType>();
            foreach (var o in oldGT)
            {
                // Destroy is deferred to the end of the frame, so until then the old components
                // still exist beside the newly added one.
                Destroy(o);
            }

            OnGazeType GT = key.gameObject.AddComponent<OnGazeType>();
            GT.SetLoadingType(OnGazeType.LoadingType.LoadingBlue);
        }
    }

    /// <summary>
    /// Editor context-menu version of Awake; it uses DestroyImmediate because Destroy is not
    /// allowed in edit mode, so the old components are gone before the new one is added.
    /// </summary>
    [ContextMenu("addGazeType")]
    void AddComs()
    {
        YKey[] keys = GetComponentsInChildren<YKey>(true);
        foreach (var key in keys)
        {
            OnGazeType[] oldGT = key.gameObject.GetComponents<OnGazeType>();
            foreach (var o in oldGT)
            {
                DestroyImmediate(o);
            }

            OnGazeType GT = key.gameObject.AddComponent<OnGazeType>();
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
