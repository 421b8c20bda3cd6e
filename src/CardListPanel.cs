using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VRStandardAssets.Utils;

/// <summary>
/// One page of cards (the CardItem children) with previous/next buttons and a "cur/total" page
/// count. A long slide scrubs LongPressSelectPage between 1 and the total, shown on a floating
/// counter until the slide ends.
/// </summary>
public class CardListPanel : MonoBehaviour
{
	public VRInteractiveItem btnPrevious;
	public VRInteractiveItem btnNext;
	public Text pageCount;
	public GameObject floatingPanel;
	public Text floatingPageCount;

	public event Action<ContentItemVO> OnCardClick;
	public event Action OnPrevious;
	public event Action OnNext;

	public int LongPressSelectPage { get; set; }

	private int totalPage = 1;
	private CardItem[] cards;

	void Awake()
	{
		btnPrevious.OnClick += () => { if (OnPrevious != null) OnPrevious(); };
		btnNext.OnClick += () => { if (OnNext != null) OnNext(); };
	}

	CardItem[] Cards
	{
		get
		{
			if (cards == null)
			{
				cards = GetComponentsInChildren<CardItem>(true);
				foreach (CardItem card in cards)
					card.OnClick = vo => { if (OnCardClick != null) OnCardClick(vo); };
			}
			return cards;
		}
	}

	public void ShowView()
	{
		gameObject.SetActive(true);
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}

	public void SetTotalPage(int total)
	{
		totalPage = Math.Max(total, 1);
	}

	public void LoadCardList(IList<ContentItemVO> items)
	{
		for (int i = 0; i < Cards.Length; i++)
		{
			if (items != null && i < items.Count)
				Cards[i].Show(items[i], items[i].videoThumb);
			else
				Cards[i].Clear();
		}
	}

	public void ShowPageCount(int cur, int total)
	{
		pageCount.text = cur + "/" + total;
	}

	public void ClearItems()
	{
		LoadCardList(null);
		pageCount.text = "";
		floatingPanel.SetActive(false);
	}

	// Slide left goes forward, as a short slide left loads the next page.
	public void LongPress_SlideLeft()
	{
		LongPressSelectPage = Math.Min(LongPressSelectPage + 1, totalPage);
	}

	public void LongPress_SlideRight()
	{
		LongPressSelectPage = Math.Max(LongPressSelectPage - 1, 1);
	}

	public void UpdateFloatingPanelPageCount()
	{
		floatingPanel.SetActive(true);
		floatingPageCount.text = LongPressSelectPage + "/" + totalPage;
	}

	public void LongPress_Cancel()
	{
		floatingPanel.SetActive(false);
	}
}
