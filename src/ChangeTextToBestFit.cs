using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in the editor too, so every child Text, inactive ones included, is set to size 30 on load,
/// overriding inspector values. Best-fit settings are left unchanged.
/// </summary>
[ExecuteInEditMode]
public class ChangeTextToBestFit : MonoBehaviour
{
    void Awake()
    {
        Text[] texts = GetComponentsInChildren<Text>(true);

        foreach (Text t in texts)
        {
            t.fontSize = 30;
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
