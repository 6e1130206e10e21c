/*
 * Drives a horizontally scrolling skin picker. Show builds one list item per skin in the shared
 * model, then hooks the scroll view. Scroll events only turn the scroll position into a target
 * index. Update compares that index with the highlighted one and, when they differ, enlarges the
 * new item, shrinks the old one and updates the labels and buttons. The select button then
 * applies, randomizes or opens the gacha view for the highlighted skin, and disabling the view
 * tears the list down.
 */
using DG.Tweening;
using Zenrorel.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChickSelectionMediator : BaseUIView, IBeginDragHandler, IEndDragHandler
{
	public Transform itemsHolder;

	public GameObject skinListItemPrefab;

	public ScrollRect scrollRect;

	public Text nameLabel;

	public Text skinTypeLabel;

	public Transform closeButton;

	public Transform selectButton;

	public Transform gachaButton;

	public Text countLabel;

	/// <summary>
	/// Starts at -1 so the first highlight has no previous item to shrink; newIndex defaults to 0,
	/// so item 0 is highlighted first.
	/// </summary>
	private int currentIndex = -1;

	private int newIndex;

	private List<SkinListItem> skinItemList;

	private bool isDragging;

	private bool isClosing;

	public float minVelocityBeforeSnap = 0.05f;

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
	{
		this.isDragging = true;
	}

	void IEndDragHandler.OnEndDrag(PointerEventData eventData)
	{
		this.isDragging = false;
	}

	/// <summary>
	/// The select and gacha buttons stay at zero scale until UpdateButtons runs for the first
	/// highlighted item.
	/// </summary>
	public override void Show()
	{
		this.model = PogoChickManager.Instance.model;
		this.isClosing = false;
		this.nameLabel.text = string.Empty;
		base.transform.localScale = Vector3.zero;
		this.closeButton.localScale = Vector3.zero;
		this.selectButton.transform.localScale = Vector3.zero;
		this.gachaButton.transform.localScale = Vector3.zero;
		base.gameObject.transform.localScale = Vector3.one;
		this.closeButton.transform.localScale = Vector3.one;
		this.OnShowComplete();
		base.Show();
		base.gameObject.transform.DOScale(Vector3.one, 0.3f).OnComplete(this.HideTransition);
	}

	private void HideTransition()
	{
		UIStateManager.Instance.HideTransition();
	}

	public override void Hide()
	{
		// Removes only this component after deactivating, not the GameObject.
		base.gameObject.transform.DOScale(Vector3.zero, 0.01f).SetEase(Ease.InQuad).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(this);
		});
	}

	private void OnShowComplete()
	{
		this.PopulateList();
		this.scrollRect.onValueChanged.AddListener(this.OnScrollRectValueChange);
	}

	private void OnScrollRectValueChange(Vector2 scrollPosition)
	{
		// Maps the normalized horizontal position onto item indices and clamps the result to
		// 0..Count-1; with 5 items and x = 0.6, round(4 × 0.6 = 2.4) gives 2.
		this.newIndex = (int)Mathf.Round((this.skinItemList.Count - 1) * scrollPosition.x);
		if (this.newIndex < 0)
		{
			this.newIndex = 0;
		}
		else if (this.newIndex > this.skinItemList.Count - 1)
		{
			this.newIndex = this.skinItemList.Count - 1;
		}
	}

	protected override void BackPressed()
	{
		this.BackToHome();
	}

	private void ScaleDownItem(SkinListItem item)
	{
		// Kills running tweens on the thumbnail first so a quick scroll back does not leave two
		// scale tweens competing.
		DOTween.Kill(item.thumbnail, false);
		item.thumbnail.transform.DOScale(Vector3.one * 1f, 0.1f);
	}

	private void ScaleUpItem(SkinListItem item)
	{
		this.nameLabel.text = item.vo.LocalizedName();
		this.skinTypeLabel.text = Language.Get("PC_RARITY_" + (int)item.vo.type);
		this.skinTypeLabel.color = PogoChickManager.Instance.config.skinColors[(int)item.vo.type];
		DOTween.Kill(item.thumbnail, false);
		item.thumbnail.transform.DOScale(Vector3.one * 2f, 0.1f);
		this.UpdateButtons(item);
	}

	private void UpdateButtons(SkinListItem item)
	{
		// Skins that are unlocked, or not obtained from the gacha, show Select; locked gacha skins
		// show the gacha button instead.
		if (item.vo.IsUnlocked || item.vo.IsNotGacha)
		{
			this.selectButton.DOScale(Vector3.one, 0.1f);
			this.gachaButton.DOScale(Vector3.zero, 0.1f);
		}
		else
		{
			this.selectButton.DOScale(Vector3.zero, 0.1f);
			this.gachaButton.DOScale(Vector3.one, 0.1f);
		}
	}

	private void PopulateList()
	{
		int unlockedCount = 0;
		this.itemsHolder.gameObject.SetActive(false);
		this.skinItemList = new List<SkinListItem>();
		Dictionary<int, PogoSkinVO> skins = this.model.skins;
		// Adds a placeholder entry with key -1 to the model's own dictionary, once, which stays
		// there for later opens; selecting it turns on random skins.
		if (!skins.ContainsKey(-1))
		{
			skins.Add(-1, new PogoSkinVO
			{
				Name = "PC_SKIN_0",
				IsNotGacha = true,
				IsUnlocked = false,
				PrefabName = "SkinNormal",
				ThumbnailName = "chick_random",
				type = PogoUtils.PogoSkinType.Common
			});
		}
		foreach (PogoSkinVO skin in skins.Values)
		{
			GameObject itemObject = UnityEngine.Object.Instantiate<GameObject>(this.skinListItemPrefab);
			SkinListItem item = itemObject.GetComponent<SkinListItem>();
			itemObject.transform.SetParent(this.itemsHolder, false);
			itemObject.transform.localScale = Vector3.one;
			item.Init(skin);
			this.skinItemList.Add(item);
			if (skin.IsUnlocked)
			{
				unlockedCount++;
			}
		}
		// Subtracts one from the total so the placeholder entry is not counted.
		this.countLabel.text = unlockedCount + "/" + (skins.Count - 1);
		this.itemsHolder.gameObject.SetActive(true);
	}

	public void OnSkinSelected()
	{
		PogoSkinVO vo = this.skinItemList[this.currentIndex].vo;
		// Placeholder entry: turn random skins on. Unlocked skin: turn random skins off and equip
		// it. Anything else: log and switch to the gacha view.
		if (vo.IsNotGacha && !vo.IsUnlocked)
		{
			PogoChickManager.Instance.model.RandomSkins(true);
			this.BackToHome();
		}
		else if (vo.IsUnlocked)
		{
			PogoChickManager.Instance.model.RandomSkins(false);
			PogoChickManager.Instance.model.SetSkin(vo.Id);
			this.BackToHome();
		}
		else
		{
			AnalyticsManager.Instance.LogGachaButtonPressed(UIStateManager.Instance.currentState.ToString());
			UIStateManager.Instance.SwitchState(UIStateManager.UIState.GachaView, true, 3);
		}
	}

	public void BackToHome()
	{
		// isClosing blocks repeated state switches from double taps or Back; Show resets it.
		if (!this.isClosing)
		{
			this.isClosing = true;
			UIStateManager.Instance.SwitchState(UIStateManager.UIState.WelcomeView, true, 1);
		}
	}

	private void Update()
	{
		// Visual changes happen here, once per frame, rather than in the scroll callback, so rapid
		// scroll events collapse into one highlight change.
		if (this.skinItemList != null && this.itemsHolder.gameObject.activeInHierarchy && this.newIndex != this.currentIndex)
		{
			this.ScaleUpItem(this.skinItemList[this.newIndex]);
			if (this.currentIndex != -1)
			{
				this.ScaleDownItem(this.skinItemList[this.currentIndex]);
			}
			this.currentIndex = this.newIndex;
		}
	}

	private void OnDisable()
	{
		// Clears the list so Update stops, and destroys the spawned items so the next Show starts
		// from an empty holder.
		this.scrollRect.onValueChanged.RemoveListener(this.OnScrollRectValueChange);
		this.skinItemList = null;
		foreach (Transform item in this.itemsHolder)
		{
			Destroy(item.gameObject);
		}
	}
}
