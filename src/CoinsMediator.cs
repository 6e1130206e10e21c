/*
 * Shows the player's hard currency in a label that slides in or out. It keeps the last value it
 * displayed so that, on each model change, it can tell a gain from a loss. Gains play a sound,
 * particles and a label pulse, and report the amount gained as achievement progress.
 */
using DG.Tweening;
using Zenrorel.Model;
using UnityEngine;
using UnityEngine.UI;

public class CoinsMediator : MonoBehaviour
{
	private GameModel model;

	public Text coinsLabel;

	public ParticleSystem particles;

	public RectTransform rect;

	public Vector2 showPosition;

	public Vector2 hidePosition;

	private int currentCoinValue;

	public void Init(GameModel model)
	{
		this.model = model;
		this.currentCoinValue = model.profile.Hardcurrency;
		this.coinsLabel.text = model.profile.Hardcurrency + string.Empty;
		this.Activate(false);
	}

	public void Activate(bool b)
	{
		if (b)
		{
			this.OnCoinsChanged();
			// Unsubscribing before subscribing keeps repeated Activate(true) calls from
			// registering the handler twice.
			this.model.CoinsChanged -= this.OnCoinsChanged;
			this.model.CoinsChanged += this.OnCoinsChanged;
			this.rect.DOAnchorPos(this.showPosition, 0.2f, false);
		}
		else
		{
			this.model.CoinsChanged -= this.OnCoinsChanged;
			this.rect.DOAnchorPos(this.hidePosition, 0.2f, false);
		}
	}

	private void OnCoinsChanged()
	{
		// Only increases count: going from 10 to 15 pulses and sends 5, while a drop only updates
		// the label.
		if (this.currentCoinValue < this.model.profile.Hardcurrency)
		{
			this.BlinkPositive();
			int gained = this.model.profile.Hardcurrency - this.currentCoinValue;
			LeaderboardManager.Instance.SendAchievementProgress(LeaderboardManager.Achievements.CollectCorn, gained);
		}
		this.currentCoinValue = this.model.profile.Hardcurrency;
		this.coinsLabel.text = this.model.profile.Hardcurrency + string.Empty;
	}

	public void BlinkPositive()
	{
		AudioPlayer.PlaySound("pc_coin");
		this.particles.Play();
		// Yoyo with two loops returns the label to its starting colour and scale; the check stops
		// a second pulse from stacking on a running one.
		if (!DOTween.IsTweening(this.coinsLabel))
		{
			this.coinsLabel.DOColor(Color.white, 0.2f).SetLoops(2, LoopType.Yoyo);
			this.coinsLabel.transform.DOScale(Vector3.one * 1.2f, 0.2f).SetLoops(2, LoopType.Yoyo);
		}
	}

	public void BlinkNegative()
	{
		if (!DOTween.IsTweening(this.coinsLabel))
		{
			this.coinsLabel.DOColor(Color.red, 0.2f).SetLoops(2, LoopType.Yoyo);
		}
	}
}
