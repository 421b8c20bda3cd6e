using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using VRStandardAssets.Utils;
using WelriRex;

/// <summary>
/// The vertical locker list: one CategoryListItem per locker, visibleCount of them in view. One
/// locker is selected; choosing one raises OnCategoryClick with the page it was last on.
/// </summary>
public class CategoryListPanel : MonoBehaviour
{
	public Transform content;
	public CategoryListItem itemTemplate;
	public VRInteractiveItem btnPrevious;
	public VRInteractiveItem btnNext;
	public VRInteractiveItem btnAllCategories;
	public float itemHeight = 60f;
	public int visibleCount = 4;

	public event Action<ContentItemVO, int> OnCategoryClick;
	public event Action OnPrevious;
	public event Action OnNext;
	public event Action<bool> OnAllCategories;

	private List<CategoryListItem> items = new List<CategoryListItem>();
	private Dictionary<string, int> savedPages = new Dictionary<string, int>();
	private int selected = -1;
	private int top = 0;

	public CategoryListItem CurrentSelectItem
	{
		get { return selected >= 0 && selected < items.Count ? items[selected] : null; }
	}

	void Awake()
	{
		btnPrevious.OnClick += () => { if (OnPrevious != null) OnPrevious(); };
		btnNext.OnClick += () => { if (OnNext != null) OnNext(); };
		btnAllCategories.OnClick += () => { if (OnAllCategories != null) OnAllCategories(true); };
	}

	public void ShowView()
	{
		gameObject.SetActive(true);
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Rebuilds the list. The locker just made the current category is selected, without a load.
	/// </summary>
	public void LoadCategoryList(IList<ContentItemVO> lockers)
	{
		foreach (CategoryListItem old in items)
			Destroy(old.gameObject);
		items.Clear();

		int current = 0;
		for (int i = 0; i < lockers.Count; i++)
		{
			GameObject go = Instantiate(itemTemplate.gameObject, content);
			go.name = "Locker" + i;
			go.transform.localPosition = new Vector3(0, -i * itemHeight, 0);
			CategoryListItem item = go.GetComponent<CategoryListItem>();
			item.SetData(lockers[i]);
			item.OnClick = OnItemClick;
			items.Add(item);
			if (GalnetixDataManager.currentGlobalCategory != null && GalnetixDataManager.currentGlobalCategory.data == lockers[i])
				current = i;
		}
		selected = -1;
		Select(current, 0f);
	}

	/// <summary>
	/// Moves the selection by step (up is +1, previous/next buttons ±4) and loads that locker.
	/// </summary>
	public void MoveSlider(int step, float secs)
	{
		if (items.Count == 0)
			return;
		int target = Mathf.Clamp(selected + step, 0, items.Count - 1);
		if (target == selected)
			return;
		Select(target, secs);
		LoadSelected();
	}

	public void MoveToPosition(int index, float secs)
	{
		if (index < 0 || index >= items.Count)
			return;
		Select(index, secs);
		LoadSelected();
	}

	/// <summary>
	/// One step of a long slide. The locker loads at once only on a slow slide; otherwise on release.
	/// </summary>
	public void LongSlideUpOrDown(bool up, bool lowSlid = false)
	{
		if (items.Count == 0)
			return;
		Select(Mathf.Clamp(selected + (up ? 1 : -1), 0, items.Count - 1), 0.1f);
		if (lowSlid)
			LoadSelected();
	}

	public void LongSlideCancel(bool loadSelected)
	{
		if (loadSelected)
			LoadSelected();
	}

	public void SaveCategoryPn(CategoryListProxy.CategoryInfo info)
	{
		savedPages[info.CategoryId.ToString()] = info.PageNumber;
	}

	public void OpenLockerById(string lockerId)
	{
		int index = items.FindIndex(item => item.categoryData.videoID == lockerId);
		if (index < 0)
		{
			Debug.LogError("=====CategoryListPanel no locker " + lockerId);
			return;
		}
		MoveToPosition(index, 0f);
	}

	void OnItemClick(CategoryListItem item)
	{
		Select(items.IndexOf(item), 0.25f);
		LoadSelected();
	}

	void LoadSelected()
	{
		CategoryListItem item = CurrentSelectItem;
		if (item == null || OnCategoryClick == null)
			return;
		int page;
		if (!savedPages.TryGetValue(item.categoryData.videoID, out page))
			page = 1;
		OnCategoryClick(item.categoryData, page);
	}

	// Selects an item and scrolls so that it is in view; items out of view are switched off.
	void Select(int index, float secs)
	{
		selected = index;
		if (selected < top)
			top = selected;
		if (selected >= top + visibleCount)
			top = selected - visibleCount + 1;
		top = Mathf.Clamp(top, 0, Math.Max(0, items.Count - visibleCount));

		for (int i = 0; i < items.Count; i++)
		{
			items[i].gameObject.SetActive(i >= top && i < top + visibleCount);
			items[i].SetSelected(i == selected);
		}

		Vector3 pos = new Vector3(content.localPosition.x, top * itemHeight, content.localPosition.z);
		content.DOKill();
		if (secs > 0)
			content.DOLocalMove(pos, secs);
		else
			content.localPosition = pos;
	}
}
