using System;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// One locker of the category list: its name, lit while selected; a click raises OnClick.
/// </summary>
public class CategoryListItem : MonoBehaviour
{
	public ContentItemVO categoryData;
	public Text itemName;
	public GameObject selected;

	public Action<CategoryListItem> OnClick;

	void Awake()
	{
		GetComponent<VRInteractiveItem>().OnClick += () =>
		{
			if (OnClick != null)
				OnClick(this);
		};
	}

	public void SetData(ContentItemVO data)
	{
		categoryData = data;
		itemName.text = data.name;
	}

	public void SetSelected(bool on)
	{
		selected.SetActive(on);
		itemName.color = new Color(1, 1, 1, on ? 1f : 0.7f);
	}
}
