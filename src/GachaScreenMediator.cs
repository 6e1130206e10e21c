/*
 * Runs a gacha screen: Show resets the egg and buttons, fills the token price labels and starts a
 * looping gift-button flash. A draw starts from PlayWithRegularToken directly, or from
 * PlayWithGoldToken once the store reports a purchase; both end in OnGachaClicked. A successful
 * draw flies a cloned token along a path, drops the egg, then OnShowEggComplete reveals the won
 * skin; PlayGachaAgain tweens everything back and calls Reset, while StartGame applies the skin.
 * allowClosing is shared state that gates BackPressed, and isBlinkOn gates eye blinking in Update.
 */
using UnityEngine;
using DG.Tweening;
using Zenrorel.Model;
using UnityEngine.UI;
using System.Collections.Generic;

public class GachaScreenMediator : BaseUIView
{
	public GameObject shopOverlay;
    public Transform closeButton;
    public Transform giftButton;

    public Transform regularToken;
    public Transform premiumToken;
	public Transform gachaContainer;
	public Image eggWin;
	public Image bgOverlay;
	public Color bgOnColor;
	public Image skinImage;
	public Text skinText;
	public Text skinTypeLabel;
	public Transform overlayContent;
	public Transform[] assetsToScale;
	public GameObject isNewText;

	public Vector3[] regularPath;
	public Vector3[] goldPath;
	
	public Transform tokenHolder;
	public Transform tokenRotate;
    public List<Sprite> eggType;

	public GameObject normalFace;
	public GameObject screamFace;

	public GameObject eyeLidSemiClosed;
	public GameObject eyeLidClosed;

    public Image giftButtonImage;
    
    public Color flashColor;

    public CanvasGroup hint;

    public CanvasGroup regularButton;
    public CanvasGroup premiumButton;

    public Text regularTokenPriceLabel;
    public Text premiumTokenPriceLabel;

    public Color regulatButtonFlashColor;

    public GameObject disabledRewardedVideoButton;

    /// <summary>
    /// Gift-button flash loop, created in OnShowComplete; OnHideComplete kills it, so Show must
    /// have run before Hide.
    /// </summary>
    Sequence sequence;
	/// <summary>
	/// Seconds until the next blink; starting at 0 makes the first Update with isBlinkOn blink at
	/// once.
	/// </summary>
	float blinkCoolDown = 0;
	bool isBlinkOn = false;

    /// <summary>
    /// Result of the last successful draw; StartGame reads it, so it needs a draw to have set it.
    /// </summary>
    PogoSkinVO skin;

    bool allowClosing = false;

    /// <summary>
    /// Clone flown during a draw; OnShowEggComplete destroys it.
    /// </summary>
    GameObject token;

    public override void Show()
    {
        allowClosing = false;

        if (!PogoChickManager.Instance.IsInternetAvailable())
        {
            disabledRewardedVideoButton.SetActive(true);
        }
        else
        {
            disabledRewardedVideoButton.SetActive(false);
        }

        // Puts the egg, overlay and buttons back in their pre-draw state and restarts the
        // regular-button highlight.
        Reset();

        // Concatenating with string.Empty turns the numeric cost into label text.
        regularTokenPriceLabel.text = PogoChickManager.Instance.config.silverTokenCost + string.Empty;

        // The store price is shown only when online and the store is ready; otherwise a localized
        // fallback text is used.
        if (PogoChickManager.Instance.IsInternetAvailable() && ShopManager.Instance.IsReady())
        {
            premiumTokenPriceLabel.text = ShopManager.Instance.premiumToken.price;
        }
        else
        {
            premiumTokenPriceLabel.text = Language.Get("PC_GENERAL_UI_21");
        }
        

        // An earlier Hide leaves the container scaled to zero.
        gachaContainer.localScale = Vector3.one;
	    base.Show();
	    OnShowComplete();

        UIStateManager.Instance.HideTransition();
    }

    public override void Hide() {

        // Shrinks the container over 0.1 s; OnHideComplete then deactivates the object and removes
        // this component.
        gachaContainer.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InQuad).OnComplete(OnHideComplete);
    }

    /// <summary>
    /// The looping gift-button and regular-button sequences are killed, and the ad handler is
    /// detached, before the object goes away; an infinite loop would otherwise keep tweening a
    /// destroyed Image.
    /// </summary>
    void OnHideComplete()
    {
        sequence.Kill(false);
        if (regularButtonFlashSequence != null)
        {
            regularButtonFlashSequence.Kill();
        }
        AdsManager.Instance.RewardedAdsComplete -= OnReward;

		this.gameObject.SetActive(false);
		Destroy(this);
    }

	void OnShowComplete()
    {
        isBlinkOn = true;
		// Each pass takes 2.2 s: a 1 s delay plus four 0.3 s colour steps, repeated without end.
		sequence = DOTween.Sequence()
			.Append(giftButtonImage.DOColor(flashColor, 0.3f).SetDelay(1))
            .Append(giftButtonImage.DOColor(Color.white, 0.3f))
            .Append(giftButtonImage.DOColor(flashColor, 0.3f))
            .Append(giftButtonImage.DOColor(Color.white, 0.3f))
            .SetLoops(-1);
        allowClosing = true;
    }

    Sequence regularButtonFlashSequence;
    void HighlightRegularButton()
    {
        // The old loop is killed and the colour reset to white, so a restart never stacks loops or
        // leaves a mid-flash tint.
        if (regularButtonFlashSequence != null)
        {
            regularButtonFlashSequence.Kill();
            regularButton.GetComponent<Image>().color = Color.white;
        }

        // Flashes only when currency covers the token cost; with a cost of 100, 120 currency
        // flashes and 80 leaves the button white.
        if (PogoChickManager.Instance.model.profile.Hardcurrency >= PogoChickManager.Instance.config.silverTokenCost)
        {
            Image regularButtonImage = regularButton.GetComponent<Image>();
            regularButtonFlashSequence = DOTween.Sequence()
                .Append(regularButtonImage.DOColor(regulatButtonFlashColor, 0.3f).SetDelay(1))
                .Append(regularButtonImage.DOColor(Color.white, 0.3f))
                .Append(regularButtonImage.DOColor(regulatButtonFlashColor, 0.3f))
                .Append(regularButtonImage.DOColor(Color.white, 0.3f))
                .SetLoops(-1);
        }
    }

    protected override void BackPressed () 
    {
        if (allowClosing)
        {
            BackToHome();
        }   
	}

    void Update()
    {
		if (isBlinkOn) {
			blinkCoolDown -= Time.deltaTime;
			if (blinkCoolDown <= 0) {
				// The int overload excludes the upper bound, so the next blink comes after 2, 3 or
				// 4 seconds.
				blinkCoolDown = Random.Range (2, 5);
				// The scale tweens mainly schedule callbacks: semi-closed lid first, closed lid
				// 0.05 s later, eyes open after another 0.05 s.
				DOTween.Sequence ().Append (eyeLidSemiClosed.transform.DOScale (Vector3.one, 0.01f).OnComplete(() => {
					eyeLidSemiClosed.SetActive (true);
				})
				).Append (
						eyeLidSemiClosed.transform.DOScale (Vector3.one, 0.01f).SetDelay(0.05f).OnComplete(() => {
							eyeLidSemiClosed.SetActive (false);
							eyeLidClosed.SetActive (true);
						})
					).Append (eyeLidSemiClosed.transform.DOScale (Vector3.one, 0.01f).SetDelay (0.05f).OnComplete (() => {
						eyeLidClosed.SetActive (false);
					}));
			}
		}
    }

	void Reset() {
		bgOverlay.gameObject.SetActive (false);
		// OnShowEggComplete turns off the parent's Mask and Image for the reveal; they are
		// restored here.
		eggWin.transform.parent.GetComponent<Mask> ().enabled = true;
		eggWin.transform.parent.GetComponent<Image> ().enabled = true;
		eggWin.transform.localScale = Vector3.one;
		// The egg waits above at y 450; a draw drops it to y 0.
		eggWin.transform.DOLocalMoveY (450, 0.1f);
		eggWin.color = Color.white;
		// Result panel stays hidden at zero scale until the reveal.
		overlayContent.localScale = Vector3.zero;
		tokenRotate.DORotate (new Vector3 (0, 0, 0), 0.005f);
        
		premiumButton.interactable = true;
		regularButton.interactable = true;
        
        HighlightRegularButton();
    }

	/// <summary>
	/// Closing is blocked here and only re-enabled by OnShowComplete, PlayGachaAgain or a draw the
	/// player could not afford, so back cannot leave during a draw.
	/// </summary>
	void OnGachaClicked(bool isPremium) {

        
            allowClosing = false;
		if (isPremium) {
			skin = PogoChickManager.Instance.model.PlayPremiumGacha ();
		} else {
			skin = PogoChickManager.Instance.model.PlayRegularGacha ();
		}

		if (skin == null) {
			// The check keeps repeated taps from stacking pulses; two yoyo loops scale the gift
			// button to 1.2 and back.
			if (!DOTween.IsTweening(giftButton)) {

                    if (PogoChickManager.Instance.IsInternetAvailable())
                    {
                        giftButton.DOScale(Vector3.one * 1.2f, 0.2f).SetLoops(2, LoopType.Yoyo);
                    }
				
				PogoChickManager.Instance.coinsMediator.BlinkNegative ();
			}
			// No animation will run, so closing is allowed again at once.
			allowClosing = true;
			return;
		}

		LeaderboardManager.Instance.SendAchievementProgress (LeaderboardManager.Achievements.UnlockChicks, 1);
		if (this.skin.type == PogoUtils.PogoSkinType.Legendary) {
			LeaderboardManager.Instance.SendAchievementProgress (LeaderboardManager.Achievements.UnlockChickType5, 0);
		}

		Vector3[] path;
		if (isPremium) {
			path = goldPath;
		} else {
			path = regularPath;
		}

        skinImage.sprite = Resources.Load<Sprite>("Thumbnails/" + skin.ThumbnailName);
        skinImage.SetNativeSize();
        skinText.text = skin.LocalizedName();

        // The rarity enum's integer picks the label key, the colour and the egg sprite; type 3
        // reads "PC_RARITY_3", skinColors[3] and eggType[3]. Both lists need an entry for every
        // type.
        skinTypeLabel.text = Language.Get("PC_RARITY_" + ((int)skin.type));
        skinTypeLabel.color = PogoChickManager.Instance.config.skinColors[((int)skin.type)];

        

		isNewText.SetActive (skin.IsNew);

        eggWin.sprite = eggType[((int)skin.type)];
		if (isPremium) {
			// The clone starts at the source token's position. Its Button is disabled so it can't
			// be tapped, and it is reparented to tokenHolder at unit scale.
			token = Instantiate (premiumToken.gameObject, premiumToken.transform.position, Quaternion.identity) as GameObject;
		} else {
			token = Instantiate (regularToken.gameObject, regularToken.transform.position, Quaternion.identity) as GameObject;
		} 
        token.GetComponent<Button>().enabled = false;
		token.transform.SetParent(tokenHolder);
		token.transform.localScale = Vector3.one;

		// Blinking stops so eyelids don't appear during the draw.
		isBlinkOn = false;
		eyeLidSemiClosed.SetActive (false);
		eyeLidClosed.SetActive (false);

		AudioPlayer.PlaySound ("pc_gacha");
		// Both buttons stay inactive until Reset.
		premiumButton.interactable = false;
		regularButton.interactable = false;

		// Phase one lasts 2 s: the token shrinks to 0.75 while following the path, and the UI
		// fades or shrinks in 0.1 s. Phase two follows: the token vanishes, the rotation end swaps
		// in the scream face, the container and face shake for 1 s and the egg drops.
		// OnShowEggComplete therefore fires about 3 s after the start.
		DOTween.Sequence ()
			.Append(token.transform.DOScale(Vector3.one * 0.75f, 2))
			.Join(hint.DOFade(0, 0.1f))
			.Join(regularButton.DOFade(0, 0.1f))
			.Join(premiumButton.DOFade(0, 0.1f))
			.Join(closeButton.DOScale(Vector3.zero, 0.1f))
            .Join(giftButton.DOScale(Vector3.zero, 0.1f))
			.Join(regularToken.DOScale (Vector3.zero, 0.05f))
			.Join(premiumToken.DOScale (Vector3.zero, 0.05f))
			.Join(token.transform.DOLocalPath(path, 2f, PathType.CatmullRom, PathMode.Full3D, 10, default(Color?))
				.SetEase(Ease.OutQuad)
			).Join(tokenRotate.DORotate (new Vector3 (0, 0, -180), 0.3f))
			.Append(token.transform.DOScale(Vector3.zero, 0.1f))
			.Join(tokenRotate.DORotate (new Vector3 (0, 0, -359), 0.3f).OnComplete(() => {
			screamFace.SetActive(true);
			normalFace.SetActive(false);
			AudioPlayer.PlaySound("chicken-clucks");
			}
			))
			.Join(gachaContainer.DOShakeScale(1f, 0.1f, 10, 90f))
			.Join (
			screamFace.transform.DOShakeScale (1f, 0.05f, 10, 90f)
			.OnComplete(() => {
					screamFace.SetActive(false);
					normalFace.SetActive(true);
				})
				)
        .Join(eggWin.transform.DOLocalMoveY(0, 0.3f))
        .OnComplete (OnShowEggComplete);
    }

    public void PlayWithGoldToken()
    {
        // Buying is attempted only while skins remain locked, the device is online and the store
        // is ready; otherwise a popup is shown.
        if (!model.IsAllGachaSkinsUnlocked() && PogoChickManager.Instance.IsInternetAvailable() && ShopManager.Instance.IsReady())
        {
            AnalyticsManager.Instance.LogGachaPremium();
            // The overlay covers the screen while the purchase is pending.
            shopOverlay.SetActive(true);
            // Handlers are added per purchase, and both the success and failure paths remove them.
            ShopManager.Instance.PurchaseSuccess += OnPurchaseSuccess;
            ShopManager.Instance.PurchaseFail += OnPurchaseFail;
            ShopManager.Instance.BuyGoldToken();
            
        }
        else
        {
            
            PogoUtils.ShowPopup(Language.Get("PC_POPUP_TITLE_1"), Language.Get("PC_POPUP_CONTENT_1"));
        }
    }

    public void PlayWithRegularToken()
    {
        AnalyticsManager.Instance.LogGachaNormal();
        OnGachaClicked(false);
    }
    
    void OnPurchaseFail()
    {
        Debug.Log(this + " Purchase Failed");
        shopOverlay.SetActive(false);
        ShopManager.Instance.PurchaseSuccess -= OnPurchaseSuccess;
        ShopManager.Instance.PurchaseFail -= OnPurchaseFail;
    }

    void OnPurchaseSuccess()
    {
        // The premium draw runs before the overlay is hidden and the handlers are removed.
        OnGachaClicked(true);
        shopOverlay.SetActive(false);
        ShopManager.Instance.PurchaseSuccess -= OnPurchaseSuccess;
        ShopManager.Instance.PurchaseFail -= OnPurchaseFail;
    }

    public void OnGiveGift() {
        if (PogoChickManager.Instance.IsInternetAvailable())
        {
            // OnReward restores the audio muted here.
            AudioPlayer.MuteAudio();
            AnalyticsManager.Instance.LogAdsPressed(UIStateManager.Instance.currentState.ToString());
            // Removing before adding keeps exactly one subscription even after repeated taps.
            AdsManager.Instance.RewardedAdsComplete -= OnReward;
            AdsManager.Instance.RewardedAdsComplete += OnReward;
            AdsManager.Instance.ShowRewardedVideoAd();
        }
        
    }

    /// <summary>
    /// Runs when the ad ends, watched or not; after a reward the regular button is re-checked,
    /// since the reward may now cover the token cost.
    /// </summary>
    void OnReward()
    {
        AudioPlayer.UnmuteAudio();
        AdsManager.Instance.RewardedAdsComplete -= OnReward;
        HighlightRegularButton();
    }

	void OnShowEggComplete() {
		// Each asset starts at zero and pops to full size with OutBack, over 0.4 s after a 1.6 s
		// delay.
		for (int i = 0; i < assetsToScale.Length; i++) {
			assetsToScale [i].localScale = Vector3.zero;
			assetsToScale [i].DOScale (1f, 0.4f).SetEase (Ease.OutBack).SetDelay (1.6f);
		}
		this.isBlinkOn = true;
		Destroy (token);
		bgOverlay.gameObject.SetActive (true);

		// With the parent's Mask off, the egg is no longer clipped and can grow past its frame.
		eggWin.transform.parent.GetComponent<Mask> ().enabled = false;
		eggWin.transform.parent.GetComponent<Image> ().enabled = false;

		// The egg grows to 3× over 0.8 s, moves to world y 0 and fades to clear in 0.3 s. The
		// background takes bgOnColor, and the result panel pops in after 0.1 s.
		DOTween.Sequence ()
			.Append(eggWin.transform.DOScale(Vector3.one * 3, 0.8f))
			.Join(eggWin.transform.DOMoveY(0,0.5f))
			.Join(eggWin.DOColor(new Color(0,0,0,0), 0.3f))
			.Join(bgOverlay.DOColor(bgOnColor, 0.3f))
			.Join(overlayContent.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f));
    }



	public void StartGame() {
		// Applies the skin from the last draw.
		model.SetSkin (skin.Id);
		UIStateManager.Instance.SwitchState (UIStateManager.UIState.WelcomeView, true, 1);
        
    
    }

	public void PlayGachaAgain() {
        // Closing is allowed as soon as this starts; Reset runs at the tween's end and re-enables
        // the draw buttons.
        allowClosing = true;
		DOTween.Sequence()
			.Append(overlayContent.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f))
			.Join(closeButton.DOScale(Vector3.one, 0.1f))
            .Join(giftButton.DOScale(Vector3.one, 0.1f))
			.Join(regularToken.DOScale (Vector3.one, 0.1f))
			.Join(premiumToken.DOScale (Vector3.one, 0.1f))
			.Join(hint.DOFade(1, 0.1f))
			.Join(regularButton.DOFade(1, 0.1f))
			.Join(premiumButton.DOFade(1, 0.1f))
			.Join(bgOverlay.DOColor(new Color(0,0,0,0), 0.1f))
			.OnComplete(Reset);

    }

    public void BackToHome() {
        UIStateManager.Instance.SwitchState(UIStateManager.UIState.WelcomeView, true, 1);
    }

}
