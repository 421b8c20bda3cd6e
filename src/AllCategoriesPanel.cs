/*
 * Builds a centred grid of locker tiles from a list and shows or hides the panel with an alpha
 * fade. RefreshUI replaces every tile and forwards each tile's click as OnItemClick. FadeIn and
 * FadeOut share one coroutine slot, so a new fade cancels the one running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelriRex;

/// <summary>
/// The "ball area": every locker as a YKAllCategoryItem tile in a grid. A tile click raises
/// OnItemClick with the locker's index. It fades in and out through its CanvasGroup.
/// </summary>
public class AllCategoriesPanel : MonoBehaviour
{
	public Transform content;
	public YKAllCategoryItem itemTemplate;
	public int columns = 5;
	public float cellWidth = 200f;
	public float cellHeight = 160f;
	public float fadeTime = 0.3f;

	public event Action<int> OnItemClick;

	private List<YKAllCategoryItem> tiles = new List<YKAllCategoryItem>();
	private Coroutine fading;

	public void RefreshUI(IList<ContentItemVO> lockers)
	{
		foreach (YKAllCategoryItem old in tiles)
			Destroy(old.gameObject);
		tiles.Clear();

		int rows = (lockers.Count + columns - 1) / columns;
		for (int i = 0; i < lockers.Count; i++)
		{
			GameObject go = Instantiate(itemTemplate.gameObject, content);
			go.name = "Category" + i;
			// Ceiling division gives the row count: 7 lockers in 5 columns make 2 rows, and tile 6
			// sits at x (1-2)*200 = -200, y (0.5-1)*160 = -80, so the grid is centred on content.
			go.transform.localPosition = new Vector3((i % columns - (columns - 1) / 2f) * cellWidth, ((rows - 1) / 2f - i / columns) * cellHeight, 0);
			go.SetActive(true);
			YKAllCategoryItem tile = go.GetComponent<YKAllCategoryItem>();
			tile.updateItem(lockers[i], i);
			tile.OnClick = index => { if (OnItemClick != null) OnItemClick(index); };
			tiles.Add(tile);
		}
	}

	public void FadeIn()
	{
		if (!gameObject.activeSelf)
		{
			// Alpha goes to 0 before activation so the panel never shows a frame at full opacity;
			// an active panel fades from its current alpha.
			GetComponent<CanvasGroup>().alpha = 0;
			gameObject.SetActive(true);
		}
		FadeTo(1, false);
	}

	public void FadeOut()
	{
		// Coroutines cannot run on an inactive object, so an inactive panel is just kept off.
		if (gameObject.activeInHierarchy)
			FadeTo(0, true);
		else
			gameObject.SetActive(false);
	}

	void FadeTo(float alpha, bool hideAtEnd)
	{
		if (fading != null)
			StopCoroutine(fading);
		fading = StartCoroutine(Fade(alpha, hideAtEnd));
	}

	IEnumerator Fade(float alpha, bool hideAtEnd)
	{
		CanvasGroup group = GetComponent<CanvasGroup>();
		float from = group.alpha;
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			group.alpha = Mathf.Lerp(from, alpha, t / fadeTime);
			yield return null;
		}
		group.alpha = alpha;
		fading = null;
		if (hideAtEnd)
			gameObject.SetActive(false);
	}
}
