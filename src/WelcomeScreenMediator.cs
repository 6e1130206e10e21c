/*
 * Drives the welcome screen view. Show resets its transforms, starts a looping flash on the chicks
 * button, shows the Everyplay button only when recording is ready, turns the coins display off,
 * stores leaderboard readiness in the model, plays music and logs analytics before calling the
 * base Show. Play starts from a button or from left/right input in Update, but only once per Show,
 * because isReady is set only by Show. Hide turns coins back on, slides the screen up and
 * deactivates it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WelcomeScreenMediator : BaseUIView
{
	public Transform logo;
	public Transform chicksButton;
	public Button EveryPlayButton;
	public Button GPlayButton;
	public Image chickButtonImage;
	public Color flashColor;
	
	private bool isReady = false;
	private Sequence sequence;

	public override void Show()
	{
		isReady = false;

		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		logo.localScale = Vector3.one;
		chicksButton.localScale = Vector3.one;

		TransitionComplete();
		
		EveryPlayButton.gameObject.SetActive(EveryplayManager.Instance.ReadyForRecording);
		GPlayButton.gameObject.SetActive(true);

		AudioPlayer.PlayMusic();

		AnalyticsManager.Instance.LogWelcomeScreen();

		PogoChickManager.Instance.coinsMediator.Activate(false);
		PogoChickManager.Instance.model.SetConnectedToGameService ( LeaderboardManager.Instance.IsReady );
	
		base.Show();
	}

	private void TransitionComplete()
	{
		// Builds the flash sequence only once: after a 1s delay, two flashes of 0.3s to flashColor
		// and 0.3s back, looped endlessly.
		if(sequence == null)
		{
			sequence = DOTween.Sequence();

			sequence.Append(chickButtonImage.DOColor(flashColor, 0.3f).SetDelay(1f));
			sequence.Append(chickButtonImage.DOColor(Color.white, 0.3f));
			sequence.Append(chickButtonImage.DOColor(flashColor, 0.3f));
			sequence.Append(chickButtonImage.DOColor(Color.white, 0.3f));
			sequence.SetLoops(-1).SetEase(Ease.Linear);
		}

		isReady = true;
	}

	void Update () 
	{
		if (this.enabled == false)
			return;

		bool leftKey = Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.JoystickButton4);
		bool rightKey = Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.JoystickButton5);

		// Stick deflection beyond 0.5 either way counts as an arrow press, and either direction
		// starts play.
		if (Input.GetAxis ("Horizontal") > 0.5f)
			rightKey = true;
		else if (Input.GetAxis ("Horizontal") < -0.5f)
			leftKey = true;

		if (leftKey || rightKey)
			OnPlayClicked ();
	}

	public override void Hide()
	{
		PogoChickManager.Instance.coinsMediator.Activate(true);

		// Slides to world y 30 over 0.5s, then deactivates the object.
		gameObject.transform.DOMoveY(30f, 0.5f).SetEase(Ease.InQuad).OnComplete(()=>
        {
			gameObject.SetActive(false);
		});
	}

	public void OnChicksClicked()
	{
		// Switches with the overlay transition and scene index 3, cast to SceneManager.Scenes.
		UIStateManager.Instance.SwitchState(UIStateManager.UIState.ChickSelectionView, true, 3);
	}

	public void OnPlayClicked() 
	{
		// Ignores input before Show and during a UI switch; clearing isReady afterwards stops
		// Update from starting the game again each frame.
		if(!isReady || UIStateManager.Instance.isTransitioning)
			return;

		model.OnGameStart();
		isReady = false;
	}

	public void OnEveryplay()
	{
		EveryplayManager.Instance.ShowGallery();
	}

	public void OnGooglePlay()
	{
		LeaderboardManager.Instance.ShowGooglePlayUI ();
	}

	protected override void BackPressed()
	{
		// Back on this screen quits the application.
		Application.Quit();
	}
}
