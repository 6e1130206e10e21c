using System.Collections;
using UnityEngine;
using Zenrorel.Model;

/// <summary>
/// Shows by activating and hides by deactivating; while shown, Escape (Android back) calls
/// BackPressed. A coroutine watches the key, since each view's own Update hides a base Update.
/// </summary>
public class BaseUIView : IUIView
{
	protected GameModel model;

	public override void Show()
	{
		model = PogoChickManager.Instance.model;
		gameObject.SetActive(true);
		StartCoroutine(WatchBackButton());
	}

	public override void Hide()
	{
		gameObject.SetActive(false);
	}

	protected virtual void BackPressed()
	{
	}

	IEnumerator WatchBackButton()
	{
		while (true)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				BackPressed();
			}
			yield return null;
		}
	}
}
