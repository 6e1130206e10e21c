// The start's stand-in for the game's Unity scenes and prefabs: it builds them in code (blank art,
// no rendering) and registers them with the engine stand-in, as Unity would load them from files.
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Set by Register and handed to the GameMediator each time the game scene is built.
	/// </summary>
	static ChickController chickPrefab;

	/// <summary>Registers the scenes and assets; PlayerPrefs are kept in the given file.</summary>
	public static void Register(string playerPrefsFile)
	{
		// The engine is reset first, with the given PlayerPrefs file, before anything is
		// registered on it.
		Engine.Reset(playerPrefsFile);
		// Unnamed layers pad the list so "Coin" is added at index 8, and
		// LayerMask.NameToLayer("Coin") in Game returns 8.
		while (Engine.Layers.Count < 8)
			Engine.Layers.Add(string.Empty);
		Engine.Layers.Add("Coin");
		foreach (string name in new[] { "chick_normal", "chick_boom", "chick_spring", "chick_knight", "chick_random" })
			Engine.RegisterAsset("Thumbnails/" + name, () => new Sprite(name));
		// The chick prefab gets no load path. The ChickController that RegisterAsset returns is
		// kept for GameMediator instead.
		chickPrefab = Engine.RegisterAsset(null, Chick);
		Engine.RegisterAsset("Prefabs/UI/GameView", () => Make("GameView", null, typeof(RectTransform)).AddComponent<BaseUIView>().gameObject);
		Engine.RegisterAsset("Prefabs/UI/WelcomeView", WelcomeView);
		Engine.RegisterAsset("Prefabs/UI/ChickSelectionView", ChickSelectionView);
		Engine.RegisterAsset("Prefabs/UI/GachaView", GachaView);
		// The paths are "Prefabs/Skins/" plus the PrefabName values in PogoSkinList's rows, such
		// as SkinNormal.
		Engine.RegisterAsset("Prefabs/Skins/SkinNormal", () => Skin("SkinNormal"));
		Engine.RegisterAsset("Prefabs/Skins/SkinSpring", () => Skin("SkinSpring"));
		Engine.RegisterAsset("Prefabs/Skins/SkinBoom", () =>
		{
			GameObject skin = Skin("SkinBoom");
			BoomChick boom = skin.AddComponent<BoomChick>();
			// The particle prefab is made with no parent, while the anchor is a child of the skin.
			boom.particlesPrefab = Make("BoomParticles", null).AddComponent<ParticleSystem>();
			boom.particleAnchor = Make("ParticleAnchor", skin.transform).transform;
			return skin;
		});
		Engine.RegisterAsset("Prefabs/Skins/SkinKnight", () =>
		{
			GameObject skin = Skin("SkinKnight");
			KnightChick knight = skin.AddComponent<KnightChick>();
			// Sets the knight skin's horse cooldown range to 2 through 4.
			knight.horseCooldownMin = 2;
			knight.horseCooldownMax = 4;
			return skin;
		});
		// Scenes are keyed by SceneManager.Scenes values, which are the numbers that Program's
		// "scene N" command loads.
		Engine.RegisterScene((int)SceneManager.Scenes.preloading, Preloading);
		Engine.RegisterScene((int)SceneManager.Scenes.game, Game);
		Engine.RegisterScene((int)SceneManager.Scenes.mainMenu, MainMenu);
		// The selection scene holds only a camera and a backdrop sprite.
		Engine.RegisterScene((int)SceneManager.Scenes.selection, () =>
		{
			MainCamera(Vector3.zero);
			Make("Backdrop", null).AddComponent<SpriteRenderer>();
		});
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the child's local transform as created,
	/// instead of adjusting it to hold the world position.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>
	/// The position is set after parenting, so it is relative to the parent. The Chick's stick at
	/// local y -0.8 under a chick at y 1.2 sits at world y 0.4.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = Make(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// The RectTransform is added when the object is created, so every UI component built here has
	/// one.
	/// </summary>
	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent, typeof(RectTransform)).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A button wired to a view method, as a prefab's onClick would be.</summary>
	static Button Button(string name, Transform parent, UnityAction onClick)
	{
		Button button = Add<Button>(name, parent);
		button.gameObject.AddComponent<Image>();
		// A null onClick adds no listener, which Switch uses to attach its own.
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	static Camera MainCamera(Vector3 position)
	{
		Camera camera = Make("Main Camera", null, position).AddComponent<Camera>();
		// Camera.main looks for a camera tagged MainCamera, which Program's "look" reads.
		camera.tag = "MainCamera";
		return camera;
	}

	static void Preloading()
	{
		MainCamera(new Vector3(0, 0, -10));

		GameObject ui = Make("UIStateManager", null);
		UIStateManager states = ui.AddComponent<UIStateManager>();
		states.UICamera = Make("UICamera", ui.transform).AddComponent<Camera>();
		states.UILayer = Make("UILayer", ui.transform, typeof(RectTransform)).transform;
		states.transition = Add<Image>("Transition", ui.transform);
		// The transition image starts fully transparent, and the logo starts at zero scale.
		states.transition.color = new Color(1, 1, 1, 0);
		states.transitionToColor = new Color(1, 0.8f, 0.2f, 1);
		states.logo = Make("TransitionLogo", ui.transform).transform;
		states.logo.localScale = Vector3.zero;

		GameObject manager = Make("PogoChickManager", null);
		CoinsMediator coins = Add<CoinsMediator>("Coins", manager.transform);
		coins.coinsLabel = Label("CoinsLabel", coins.transform, string.Empty);
		coins.particles = Make("CoinParticles", coins.transform).AddComponent<ParticleSystem>();
		// The cast holds because Add always creates the object with a RectTransform.
		coins.rect = (RectTransform)coins.transform;
		// The coin counter's shown and hidden anchored positions, 40 below and 80 above.
		coins.showPosition = new Vector2(0, -40);
		coins.hidePosition = new Vector2(0, 80);
		manager.AddComponent<PogoChickManager>().coinsMediator = coins;

		GameObject audio = Make("MasterAudio", null);
		audio.AddComponent<MasterAudio>();
		audio.AddComponent<PlaylistController>().songs = new List<AudioClip> { new AudioClip("pc_music_main"), new AudioClip("pc_music_alt") };
		// Only the audio object is kept across scene loads here.
		UnityEngine.Object.DontDestroyOnLoad(audio);

		PreLoading preloading = Make("PreLoading", null).AddComponent<PreLoading>();
		preloading.logo = Make("Logo", null, new Vector3(0, -2, 0)).AddComponent<SpriteRenderer>();
		preloading.logo.color = new Color(0.5f, 0.5f, 0.5f, 1);
		preloading.sound = preloading.logo.gameObject.AddComponent<AudioSource>();
		preloading.sound.clip = new AudioClip("pc_sfx_logo");
		preloading.inputModule = Make("EventSystem", null).AddComponent<PogoChickTouchInputModule>();
		// The preloading script gets the touch input module and an empty object as its fake event
		// target.
		preloading.fakeEventTarget = Make("FakeEventTarget", null);
	}

	static void Game()
	{
		Camera camera = MainCamera(new Vector3(0, 2, -10));
		CamScroll scroll = camera.gameObject.AddComponent<CamScroll>();
		scroll.staticZone = Make("CameraZone", null, new Vector3(0, 2, 0)).AddComponent<BoxCollider>();
		// A 3 by 4 by 10 box centred at (0, 2, 0), assigned to the camera scroller's staticZone.
		scroll.staticZone.size = new Vector3(3, 4, 10);

		// A 2-high box centred at y -1, so its top is at y 0, and 4000 wide. MainMenu builds the
		// same ground.
		Make("Ground", null, new Vector3(0, -1, 0)).AddComponent<BoxCollider2D>().size = new Vector2(4000, 2);

		for (int i = 0; i < 6; i++)
		{
			// Six coins at y 2, with x at 5, 5.8, 6.6, 7.4, 8.2 and 9.
			GameObject coin = Make("Coin", null, new Vector3(5 + i * 0.8f, 2, 0));
			// Uses the "Coin" layer that Register placed at index 8.
			coin.layer = LayerMask.NameToLayer("Coin");
			coin.AddComponent<Rigidbody2D>();
			coin.AddComponent<CircleCollider2D>().radius = 0.3f;
			Coin script = coin.AddComponent<Coin>();
			script.view = Make("View", coin.transform);
			script.particles = Make("Particles", coin.transform).AddComponent<ParticleSystem>();
		}

		Airplane airplane = Make("Airplane", null, new Vector3(14, 5, 0)).AddComponent<Airplane>();
		airplane.trigger = airplane.gameObject.AddComponent<BoxCollider2D>();
		airplane.trigger.isTrigger = true;
		// A trigger 1 wide and 20 tall, so it spans far above and below the airplane's y of 5.
		airplane.trigger.size = new Vector2(1, 20);
		// The plane starts at local x -10, which is world x 4, with moveByDistance 20 over
		// moveTime 4.
		airplane.plane = Make("Plane", airplane.transform, new Vector3(-10, 2, 0)).transform;
		airplane.animFrameOn = Make("FrameOn", airplane.plane);
		airplane.animFrameOff = Make("FrameOff", airplane.plane);
		airplane.moveByDistance = 20;
		airplane.moveTime = 4;
		airplane.animTime = 0.2f;

		Parallax mountains = Make("Mountains", null).AddComponent<Parallax>();
		mountains.gameObject.AddComponent<MeshRenderer>().material = new Material("mountains");
		mountains.referencePoint = camera.transform;
		// Parallax on the mountains, which follow the camera's transform at a ratio of 0.1.
		mountains.scrollRatio = 0.1f;

		LocalizedTextMesh sign = Make("StartSign", null, new Vector3(2, 1, 0)).AddComponent<LocalizedTextMesh>();
		// The start sign shows the localized text for this key.
		sign.keyValue = "PC_GAME_SIGN_1";

		GameMediator mediator = Make("GameMediator", null).AddComponent<GameMediator>();
		mediator.chickPrefab = chickPrefab;
		mediator.cameraScroll = scroll;
		mediator.StartSign = sign.transform;
		mediator.gameCanvas = Add<Canvas>("GameCanvas", null);
		mediator.leftButton = Add<Image>("LeftButton", mediator.gameCanvas.transform);
		mediator.rightButton = Add<Image>("RightButton", mediator.gameCanvas.transform);
		// The chained assignment gives both on-screen buttons the same half-transparent white.
		mediator.leftButton.color = mediator.rightButton.color = new Color(1, 1, 1, 0.5f);
		mediator.LeftThumb = Make("LeftThumb", mediator.gameCanvas.transform);
		mediator.RightThumb = Make("RightThumb", mediator.gameCanvas.transform);
		mediator.chickFTUE = Make("ChickFTUE", null);
		mediator.blackBackground = Make("BlackBackground", null).AddComponent<SpriteRenderer>();
	}

	static void MainMenu()
	{
		MainCamera(Vector3.zero);
		// The play button is its own root object, not a child of MainMenu, and it calls that
		// MainMenuUIManager's Play.
		Button("MenuPlayButton", null, Make("MainMenu", null).AddComponent<MainMenuUIManager>().Play);
		Make("ScreenshotGraber", null).AddComponent<ScreenshotGraber>().grabScreenshot = true;
		Make("Ground", null, new Vector3(0, -1, 0)).AddComponent<BoxCollider2D>().size = new Vector2(4000, 2);

		GameObject chick = Make("DemoChick", null, new Vector3(0, 1, 0));
		AutoPlay autoPlay = chick.AddComponent<AutoPlay>();
		autoPlay.rBody = chick.AddComponent<Rigidbody2D>();
		// The demo chick's AutoPlay safe zone runs from -45 to 30.
		autoPlay.safeZoneMinAngle = -45;
		autoPlay.safeZoneMaxAngle = 30;
		Stick(chick.transform);
	}

	static PogoStick Stick(Transform chick)
	{
		GameObject stick = Make("PogoStick", chick, new Vector3(0, -0.8f, 0));
		stick.AddComponent<CircleCollider2D>().radius = 0.15f;
		return stick.AddComponent<PogoStick>();
	}

	static ChickController Chick()
	{
		// The chick root sits at y 1.2, its stick at world y 0.4 and its body at world y 1.5.
		GameObject chick = Make("Chick", null, new Vector3(0, 1.2f, 0));
		Rigidbody2D body = chick.AddComponent<Rigidbody2D>();
		body.angularDrag = 3;
		ChickController controller = chick.AddComponent<ChickController>();
		controller.inputs = chick.AddComponent<InputController>();
		controller.skinHolder = Make("SkinHolder", chick.transform).transform;
		controller.tiltSpeed = 10;

		PogoStick stick = Stick(chick.transform);
		// The stick and the body are both tagged with the name of the Player tag enum value.
		stick.tag = PogoChickManager.Tags.Player.ToString();
		stick.IgnoreAngleDeadZone = true;

		GameObject chickBody = Make("ChickBody", chick.transform, new Vector3(0, 0.3f, 0));
		chickBody.tag = PogoChickManager.Tags.Player.ToString();
		chickBody.AddComponent<CircleCollider2D>().radius = 0.35f;
		chickBody.AddComponent<ChickBody>();
		return controller;
	}

	/// <summary>A skin with its faces and the parts ChickController.Explode looks up.</summary>
	static GameObject Skin(string name)
	{
		GameObject skin = Make(name, null);
		EyesManager eyes = skin.AddComponent<EyesManager>();
		// All three faces are children of the skin, and EyesManager holds them.
		eyes.normalFace = Make("normal_face", skin.transform);
		eyes.scaredFace = Make("scared_face", skin.transform);
		eyes.deadFace = Make("dead_face", skin.transform);
		Make("pogo_stick", skin.transform, new Vector3(0, -0.5f, 0));
		Make("pogo_base", skin.transform, new Vector3(0, -0.8f, 0));
		foreach (string part in new[] { "arm_left", "arm_right", "top_leg_left", "top_leg_right", "leg_left", "leg_right", "foot_left", "foot_right" })
			Make(part, skin.transform);
		return skin;
	}

	static GameObject WelcomeView()
	{
		GameObject root = Make("WelcomeView", null, typeof(RectTransform));
		WelcomeScreenMediator view = root.AddComponent<WelcomeScreenMediator>();
		// The hint label is what the view holds as its logo.
		view.logo = Label("Hint", root.transform, "Hold left or right to start").transform;
		view.chicksButton = Button("ChicksButton", root.transform, view.OnChicksClicked).transform;
		view.chickButtonImage = view.chicksButton.GetComponent<Image>();
		view.flashColor = new Color(1, 0.9f, 0.3f, 1);
		view.EveryPlayButton = Button("EveryplayButton", root.transform, view.OnEveryplay);
		view.GPlayButton = Button("LeaderboardButton", root.transform, view.OnGooglePlay);
		Button("PlayButton", root.transform, view.OnPlayClicked);
		// Each switch starts in the state stored in PlayerConfig.
		Switch("SoundButton", root.transform, "Sound", SoundClicked).IsOn = PlayerConfig.Instance.Sound;
		Switch("MusicButton", root.transform, "Music", MusicClicked).IsOn = PlayerConfig.Instance.Music;
		return root;
	}

	/// <summary>
	/// A button with a ToggleButton showing "LABEL on" or "LABEL off"; its onClick calls the method
	/// with the button's own ToggleButton, as a prefab's onClick holds its target.
	/// </summary>
	static ToggleButton Switch(string name, Transform parent, string label, Action<ToggleButton> onClick)
	{
		Button button = Button(name, parent, null);
		ToggleButton toggle = button.gameObject.AddComponent<ToggleButton>();
		toggle.onState = Label(name + "On", toggle.transform, label + " on").gameObject;
		toggle.offState = Label(name + "Off", toggle.transform, label + " off").gameObject;
		// CreateDelegate with toggle as first argument closes the static method over its
		// ToggleButton parameter, giving a parameterless UnityAction. So onClick has to be a
		// static method with that one parameter, as SoundClicked and MusicClicked are.
		button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), toggle, onClick.Method));
		return toggle;
	}

	static void SoundClicked(ToggleButton toggle)
	{
		// The setting is toggled first and the switch then reads the stored value back, so its
		// display follows PlayerConfig rather than flipping by itself.
		AudioPlayer.ToggleSFX();
		toggle.IsOn = PlayerConfig.Instance.Sound;
	}

	static void MusicClicked(ToggleButton toggle)
	{
		AudioPlayer.ToggleMusic();
		toggle.IsOn = PlayerConfig.Instance.Music;
	}

	static GameObject ChickSelectionView()
	{
		GameObject root = Make("ChickSelectionView", null, typeof(RectTransform));
		ChickSelectionMediator view = root.AddComponent<ChickSelectionMediator>();
		view.scrollRect = Add<ScrollRect>("Scroll", root.transform);
		view.itemsHolder = Make("Items", view.scrollRect.transform, typeof(RectTransform)).transform;
		// The list-item prefab is registered each time this view is built, and the registered
		// result is handed to the view.
		view.skinListItemPrefab = Engine.RegisterAsset("Prefabs/UI/SkinListItem", () =>
		{
			SkinListItem item = Add<SkinListItem>("SkinListItem", null);
			item.thumbnail = Add<Image>("Thumbnail", item.transform);
			return item.gameObject;
		});
		view.nameLabel = Label("NameLabel", root.transform, string.Empty);
		view.skinTypeLabel = Label("RarityLabel", root.transform, string.Empty);
		view.countLabel = Label("CountLabel", root.transform, string.Empty);
		view.closeButton = Button("CloseButton", root.transform, view.BackToHome).transform;
		view.selectButton = Button("SelectButton", root.transform, view.OnSkinSelected).transform;
		view.gachaButton = Button("GachaButton", root.transform, view.OnSkinSelected).transform;
		return root;
	}

	static GameObject GachaView()
	{
		GameObject root = Make("GachaView", null, typeof(RectTransform));
		GachaScreenMediator view = root.AddComponent<GachaScreenMediator>();
		Transform t = root.transform;
		view.shopOverlay = Label("ShopOverlay", t, "Waiting for the store...").gameObject;
		// The store overlay starts hidden.
		view.shopOverlay.SetActive(false);
		view.closeButton = Button("CloseButton", t, view.BackToHome).transform;
		Button gift = Button("GiftButton", t, view.OnGiveGift);
		view.giftButton = gift.transform;
		view.giftButtonImage = gift.GetComponent<Image>();
		view.disabledRewardedVideoButton = Label("GiftOffline", t, "Offline").gameObject;
		view.hint = Add<CanvasGroup>("Hint", t);
		Label("HintText", view.hint.transform, "Pick a token");

		view.regularButton = Add<CanvasGroup>("RegularButton", t);
		view.regularButton.gameObject.AddComponent<Image>();
		view.regularToken = Button("RegularToken", view.regularButton.transform, view.PlayWithRegularToken).transform;
		view.regularTokenPriceLabel = Label("RegularPrice", view.regularButton.transform, string.Empty);
		view.premiumButton = Add<CanvasGroup>("PremiumButton", t);
		view.premiumButton.gameObject.AddComponent<Image>();
		view.premiumToken = Button("PremiumToken", view.premiumButton.transform, view.PlayWithGoldToken).transform;
		view.premiumTokenPriceLabel = Label("PremiumPrice", view.premiumButton.transform, string.Empty);
		// One color is assigned to both flash fields.
		view.regulatButtonFlashColor = view.flashColor = new Color(1, 0.9f, 0.3f, 1);

		view.gachaContainer = Make("GachaContainer", t, typeof(RectTransform)).transform;
		Image eggMask = Add<Image>("EggMask", view.gachaContainer);
		eggMask.gameObject.AddComponent<Mask>();
		view.eggWin = Add<Image>("EggWin", eggMask.transform);
		view.tokenRotate = Make("TokenRotate", view.gachaContainer, typeof(RectTransform)).transform;
		view.tokenHolder = Make("TokenHolder", view.tokenRotate, typeof(RectTransform)).transform;
		view.normalFace = Make("NormalFace", view.gachaContainer);
		view.screamFace = Make("ScreamFace", view.gachaContainer);
		view.eyeLidSemiClosed = Make("EyeLidSemiClosed", view.gachaContainer);
		view.eyeLidClosed = Make("EyeLidClosed", view.gachaContainer);
		// Of the four faces, only the normal face starts visible.
		view.screamFace.SetActive(false);
		view.eyeLidSemiClosed.SetActive(false);
		view.eyeLidClosed.SetActive(false);
		// The two token paths mirror each other in their first x, -100 and 100, rise through (0,
		// 300) and end at the container's origin.
		view.regularPath = new[] { new Vector3(-100, 200, 0), new Vector3(0, 300, 0), new Vector3(0, 0, 0) };
		view.goldPath = new[] { new Vector3(100, 200, 0), new Vector3(0, 300, 0), new Vector3(0, 0, 0) };
		view.eggType = new List<Sprite>();
		// Five egg sprites, from egg_0 to egg_4.
		for (int i = 0; i < 5; i++)
			view.eggType.Add(new Sprite("egg_" + i));

		view.bgOverlay = Add<Image>("BgOverlay", t);
		view.bgOnColor = new Color(0, 0, 0, 0.8f);
		view.overlayContent = Make("OverlayContent", t, typeof(RectTransform)).transform;
		view.skinImage = Add<Image>("SkinImage", view.overlayContent);
		view.skinText = Label("SkinName", view.overlayContent, string.Empty);
		view.skinTypeLabel = Label("SkinRarity", view.overlayContent, string.Empty);
		view.isNewText = Label("IsNew", view.overlayContent, "New!").gameObject;
		// The start and again buttons are the assets the view scales.
		view.assetsToScale = new[]
		{
			Button("StartButton", view.overlayContent, view.StartGame).transform,
			Button("AgainButton", view.overlayContent, view.PlayGachaAgain).transform
		};
		return root;
	}
}
