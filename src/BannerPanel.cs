using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The home billboard: its CardItem slots show the bullets (title and cover). With more bullets
/// than slots it turns on by one every interval seconds, unless a slot is gazed. A click raises
/// OnItemClick.
/// </summary>
public class BannerPanel : MonoBehaviour
{
	public float interval = 5f;

	public event Action<ContentItemVO> OnItemClick;

	private List<ContentItemVO> items = new List<ContentItemVO>();
	private CardItem[] slots;
	private int first = 0;
	private float timer = 0;

	CardItem[] Slots
	{
		get
		{
			if (slots == null)
			{
				slots = GetComponentsInChildren<CardItem>(true);
				foreach (CardItem slot in slots)
					slot.OnClick = vo => { if (OnItemClick != null) OnItemClick(vo); };
			}
			return slots;
		}
	}

	public void UpdateDatas(IList<ContentItemVO> datas)
	{
		items = new List<ContentItemVO>(datas);
		first = 0;
		timer = 0;
		Fill();
	}

	public void ShowView()
	{
		gameObject.SetActive(true);
	}

	public void HideView()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (items.Count <= Slots.Length || Array.Exists(Slots, slot => slot.IsGazed))
			return;
		timer += Time.deltaTime;
		if (timer < interval)
			return;
		timer = 0;
		first = (first + 1) % items.Count;
		Fill();
	}

	void Fill()
	{
		for (int i = 0; i < Slots.Length; i++)
		{
			if (i < items.Count)
			{
				ContentItemVO item = items[(first + i) % items.Count];
				Pics pics = item.data.pics;
				Slots[i].Show(item, pics != null && !string.IsNullOrEmpty(pics.bullet_cover) ? pics.bullet_cover : item.videoThumb);
			}
			else
				Slots[i].Clear();
		}
	}
}
