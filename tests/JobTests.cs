/*
 * Plays the game end to end as a player would: each test opens a new Harness with an empty
 * PlayerPrefs file and a captured console, types the text commands a session would, and checks the
 * UI state, scene objects, model values, the saved prefs file and the printed log lines. Take
 * empties the capture, so each check sees only what was printed since the previous Take, and tests
 * call it before an action to drop older lines. The engine, managers and prefs are static and
 * shared, so tests run one at a time.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using State = UIStateManager.UIState;

/// <summary>
/// One test a job of the game, each run from the start (example/) as a player would.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Matches part literally: Regex.Escape keeps "[" or "+" in log lines such as "[PlayServices]
	/// achievement CollectCorn +1" from being read as pattern syntax, which would make "+1" fail to
	/// parse.
	/// </summary>
	static int Count(string text, string part)
	{
		return Regex.Matches(text, Regex.Escape(part)).Count;
	}

	[Fact]
	public void Start_PlaysTheLogoThenShowsTheWelcomeScreenOverTheGameScene()
	{
		using (Harness h = new Harness())
		{
			// Calls Program.Start rather than Welcome so the boot lines are still in the buffer;
			// after 3 seconds the game view is already set, and the welcome view follows only
			// after 4 more, the 7 seconds Welcome waits.
			Program.Start();
			h.Type("wait 3");
			Assert.Equal(State.GameView, h.State);
			string boot = h.Take();
			// The very first printed text is the version.
			Assert.StartsWith("v2.0.10", boot);
			Assert.Contains("[Analytics] event app_started {}", boot);
			Assert.Contains("[AudioSource] Logo plays pc_sfx_logo", boot);
			h.Type("wait 4");
			Assert.Equal(State.WelcomeView, h.State);
			Assert.NotNull(Object.FindObjectOfType<GameMediator>());
			Assert.NotNull(GameObject.Find("WelcomeView(Clone)"));
			Assert.Contains("[Analytics] event welcome_screen", h.Take());
		}
	}

	[Fact]
	public void Welcome_PlaysMusicStartsOnLeftOrRightOpensTheLeaderboardAndQuitsOnBack()
	{
		using (Harness h = new Harness().Welcome())
		{
			Assert.Contains("[MasterAudio] song pc_music_main", h.Take());
			// The Everyplay button must not exist in the scene at all.
			Assert.Null(GameObject.Find("EveryplayButton"));
			h.Type("click LeaderboardButton");
			string shown = h.Take();
			Assert.Contains("[PlayServices] leaderboard shown", shown);
			Assert.Contains("[Analytics] event open_leaderboard", shown);
			// Tapping either side starts a run, and the chick's input is switched on for it.
			h.Type("tap left", "wait 0.3");
			Assert.Equal(State.GameView, h.State);
			Assert.True(h.Chick.inputs.Enabled);
			Assert.Contains("[Analytics] event new_game", h.Take());
		}
		// A second fresh app, because the first one has already left the welcome screen by
		// starting a game.
		using (Harness h = new Harness().Welcome())
		{
			h.Type("tap back");
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void Play_LevelsUntilInputThenTiltsJumpsOnThePogoAndTheCameraFollows()
	{
		using (Harness h = new Harness().Welcome())
		{
			ChickController chick = h.Chick;
			h.Type("wait 1");
			// Before any input, the chick is held upright to within one degree and autoStabilize
			// is still on.
			Assert.InRange(chick.rBody.rotation, -1, 1);
			Assert.True(chick.autoStabilize);
			h.Take();
			// Any held direction turns autoStabilize off for good; holding right turns the
			// rotation negative, past -5 degrees after 0.8 seconds.
			h.Type("hold right", "wait 0.8", "release right");
			Assert.False(chick.autoStabilize);
			Assert.True(chick.rBody.rotation < -5);
			h.Type("wait 3");
			Assert.Contains("[MasterAudio] sound pg_chickenjump", h.Take());
			// After 3 more seconds the chick has jumped (the jump sound was printed), moved right
			// past x = 2, and the camera has followed past x = 1.
			Assert.True(chick.transform.position.x > 2);
			Assert.True(Camera.main.transform.position.x > 1);
		}
	}

	[Fact]
	public void Crash_ExplodesScoresTheCameraDistanceAndReturnsToTheWelcomeScreen()
	{
		using (Harness h = new Harness().Welcome())
		{
			// A short run before the crash is forced.
			h.Type("hold right", "wait 0.6", "release right", "wait 1.5");
			ChickController chick = h.Chick;
			h.Take();
			// A rotation of -100 tips the chick over; frames then step one by one, up to 200,
			// until the crash sound appears, and each Take in the loop drops the lines printed in
			// that frame.
			chick.rBody.rotation = -100;
			for (int i = 0; i < 200 && !h.Take().Contains("SFX_CRASH"); i++)
				Engine.Frame();
			// On the crash the left arm is gone, the dead face is shown and the pogo stick is
			// unparented, then falls on its own.
			Assert.Null(GameObject.Find("Visual/arm_left"));
			Assert.NotNull(GameObject.Find("Visual/dead_face"));
			PogoStick stick = Object.FindObjectOfType<PogoStick>();
			Assert.Null(stick.transform.parent);
			float stickHeight = stick.transform.position.y;
			h.Type("wait 0.3");
			Assert.True(stick.transform.position.y < stickHeight);
			// The camera's x at the crash is the score: after the return to the welcome screen,
			// BestScore must be within 0.1 of it.
			float distance = Camera.main.transform.position.x;
			h.Type("wait 2");
			Assert.Equal(State.WelcomeView, h.State);
			// The crashed chick reads as null and a new one stands ready for the next run.
			Assert.True(chick == null);
			Assert.NotNull(h.Chick);
			Assert.Equal(1, h.Model.profile.TotalTries);
			Assert.InRange(h.Model.profile.BestScore, distance - 0.1, distance + 0.1);
			Assert.True(h.Model.profile.IsTutorialCompleted);
			string after = h.Take();
			// BestScore is cast to float so the expected text is written the way a float score
			// prints.
			Assert.Contains("[PlayServices] score " + (float)h.Model.profile.BestScore, after);
			Assert.Contains("[Analytics] event game_over", after);
			// The profile is saved as JSON in the prefs file right away.
			Assert.Contains("\"TotalTries\":1", File.ReadAllText(h.Prefs));
		}
	}

	[Fact]
	public void Coins_AFallenCoinIsCollectedOnceAndSaved()
	{
		using (Harness h = new Harness().Welcome())
		{
			// Starting a run and waiting half a second makes a coin appear; it is a kinematic
			// trigger, so it collects on overlap without being pushed.
			h.Type("tap right", "wait 0.5");
			Coin coin = Object.FindObjectOfType<Coin>();
			Assert.True(coin.GetComponent<CircleCollider2D>().isTrigger);
			Assert.True(coin.GetComponent<Rigidbody2D>().isKinematic);
			h.Take();
			// The chick is put on the coin twice, 0.2 seconds apart; the second overlap must not
			// count again, so each message appears once.
			h.Chick.transform.position = coin.transform.position;
			h.Type("wait 0.2");
			h.Chick.transform.position = coin.transform.position;
			h.Type("wait 0.2");
			string collected = h.Take();
			Assert.Equal(1, Count(collected, "event coin_collected"));
			Assert.Equal(1, Count(collected, "[PlayServices] achievement CollectCorn +1"));
			Assert.Contains("[MasterAudio] sound pc_coin", collected);
			Assert.False(coin.view.activeSelf);
			// The start balance of 1000 becomes 1001, on screen and in the saved profile.
			Assert.Contains("text CoinsLabel: 1001", h.Look());
			Assert.Contains("\"Hardcurrency\":1001", File.ReadAllText(h.Prefs));
		}
	}

	[Fact]
	public void ChickSelection_ListsTheSkinsHighlightsOnScrollAndSelectsOrSendsToTheGacha()
	{
		using (Harness h = new Harness().Welcome())
		{
			h.Type("click ChicksButton", "wait 1.5");
			Assert.Equal(State.ChickSelectionView, h.State);
			string list = h.Look();
			// One unlocked skin out of the four in the table.
			Assert.Contains("text CountLabel: 1/4", list);
			Assert.Contains("text NameLabel: Chick", list);
			Assert.Contains("text RarityLabel: Common", list);
			// Scrolling to 1 highlights the last entry, the random mode; selecting it sets
			// randomSkins and returns to the welcome screen.
			h.Type("scroll 1");
			Assert.Contains("text NameLabel: Random chick", h.Look());
			h.Type("wait 0.2", "click SelectButton", "wait 1.5");
			Assert.Equal(State.WelcomeView, h.State);
			Assert.True(Harness.Get<bool>(h.Model, "randomSkins"));

			// Scrolling to 0.3 highlights the Boom chick, a locked skin, whose button leads to the
			// gacha screen.
			h.Type("click ChicksButton", "wait 1.5", "scroll 0.3");
			Assert.Contains("text NameLabel: Boom chick", h.Look());
			h.Type("wait 0.2", "click GachaButton", "wait 1.5");
			Assert.Equal(State.GachaView, h.State);
		}
	}

	[Fact]
	public void Gacha_ARegularDrawPaysCoinsUnlocksASkinAndStartsWithIt()
	{
		using (Harness h = new Harness().Welcome())
		{
			h.Type("click ChicksButton", "wait 1.5", "scroll 0.3", "wait 0.2", "click GachaButton", "wait 1.5");
			string screen = h.Look();
			Assert.Contains("text RegularPrice: 1000", screen);
			Assert.Contains("text PremiumPrice: $0.99", screen);
			// The regular draw costs 1000, all the starting coins, and unlocks exactly one skin,
			// whose name is then shown.
			h.Type("click RegularToken", "wait 9");
			Assert.Equal(0, h.Model.profile.Hardcurrency);
			Assert.Single(h.Model.profile.UnlockedSkins);
			int drawn = h.Model.profile.UnlockedSkins[0];
			Assert.Contains("text SkinName: " + h.Model.GetSkin(drawn).LocalizedName(), h.Look());
			// Starting from the result screen makes the drawn skin the current one.
			h.Type("click StartButton", "wait 1.5");
			Assert.Equal(State.WelcomeView, h.State);
			Assert.Equal(drawn, h.Model.profile.CurrentSkinId);
		}
	}

	[Fact]
	public void Sound_SwitchesAreSavedAndAppliedAtTheNextStart()
	{
		using (Harness h = new Harness().Welcome())
		{
			h.Take();
			// Switching sound and music off mutes the Main bus and the playlist, and Restart with
			// the same prefs file must mute both again before anything plays.
			h.Type("click SoundButton", "click MusicButton");
			string off = h.Take();
			Assert.Contains("[MasterAudio] bus Main muted", off);
			Assert.Contains("[MasterAudio] playlist muted", off);
			h.Restart();
			string start = h.Take();
			Assert.Contains("[MasterAudio] bus Main muted", start);
			Assert.Contains("[MasterAudio] playlist muted", start);
			// With sound off, the jump sound of the welcome run is not printed.
			Assert.DoesNotContain("sound pg_chickenjump", start);
			string shown = h.Look();
			Assert.Contains("text SoundButtonOff: Sound off", shown);
			Assert.Contains("text MusicButtonOff: Music off", shown);
			h.Type("click SoundButton");
			Assert.Contains("text SoundButtonOn: Sound on", h.Look());
			// Sound back on before a restart lets the jump sound print again.
			h.Restart();
			Assert.Contains("sound pg_chickenjump", h.Take());
		}
	}

	[Fact]
	public void Console_CommandsChangeTheChickAndTheValuesStayForTheNextChick()
	{
		using (Harness h = new Harness().Welcome())
		{
			h.Take();
			h.Type("chick_mass");
			// A command with no argument prints its expected parameters instead of changing
			// anything.
			Assert.Contains("[CUDLR] expected : float mass", h.Take());
			h.Type("chick_mass 3", "chick_tilt 20", "chick_linear_drag 0.5", "chick_angular_drag 1", "chick_gravity 0.5");
			Rigidbody2D body = h.Chick.rBody;
			// The values go straight onto the current chick's body.
			Assert.Equal(3, body.mass);
			Assert.Equal(0.5f, body.gravityScale);
			h.Type("tap right", "wait 0.3");
			// After a crash a new chick is made, and chick_info must still report every value set
			// before.
			h.Crash();
			h.Take();
			h.Type("chick_info");
			string info = h.Take();
			Assert.Contains("TiltSpeed: 20", info);
			Assert.Contains("Mass: 3", info);
			Assert.Contains("LinearDrag: 0.5", info);
			Assert.Contains("AngularDrag: 1", info);
			Assert.Contains("GravityScale: 0.5", info);
		}
	}

	[Fact]
	public void Data_TheConfigAndSkinTablesAreReadAndTheProfileOutlivesARun()
	{
		using (Harness h = new Harness().Welcome())
		{
			GameConfigVO config = PogoChickManager.Instance.config;
			// Values read from the config table; the second skin colour has full alpha.
			Assert.Equal(1000, config.silverTokenCost);
			Assert.Equal(0.6f, config.TimeStep);
			Assert.Equal(new[] { 300, 1200, 3600, 14400 }, config.retentionTimers);
			Assert.Equal(5, config.skinColors.Count);
			Assert.Equal(255, config.skinColors[1].a);
			Assert.Equal(4, h.Model.skins.Count);
			// Skin 0 starts unlocked and is not drawn from the gacha.
			Assert.True(h.Model.GetSkin(0).IsUnlocked && h.Model.GetSkin(0).IsNotGacha);
			Assert.Equal("pc_sfx_spring", h.Model.GetSkin(2).PogoSFX);
			Assert.Equal(PogoUtils.PogoSkinType.Legendary, h.Model.GetSkin(3).type);
			// A draw with the starting 1000 coins leaves 0; after Restart the profile read back
			// from the file still has 0 coins, the finished tutorial and the drawn skin.
			h.Model.PlayRegularGacha();
			h.Model.SetTutorialCompleted();
			int drawn = h.Model.profile.UnlockedSkins[0];
			h.Restart();
			Assert.Equal(0, h.Model.profile.Hardcurrency);
			Assert.True(h.Model.profile.IsTutorialCompleted);
			Assert.True(h.Model.GetSkin(drawn).IsUnlocked);
		}
	}

	[Fact]
	public void ScenePieces_AirplaneParallaxSignHorseMenuAndScreenshotDoTheirPart()
	{
		using (Harness h = new Harness().Welcome())
		{
			Assert.Equal("Hold left or right to bounce!", GameObject.Find("StartSign").GetComponent<TextMesh>().text);
			Material mountains = GameObject.Find("Mountains").GetComponent<MeshRenderer>().material;
			Vector2 before = mountains.GetTextureOffset("_MainTex");
			// The airplane stays hidden until the chick is moved to x = 14, then flies in past x =
			// 4.5 and is hidden again 7 seconds later; the mountain texture offset shifts as the
			// chick moves.
			h.Type("tap right", "wait 0.5");
			Transform plane = GameObject.Find("Airplane").GetComponent<Airplane>().plane;
			Assert.False(plane.gameObject.activeSelf);
			h.Chick.transform.position = new Vector3(14, 3, 0);
			h.Type("wait 1");
			Assert.True(plane.gameObject.activeSelf);
			Assert.True(plane.position.x > 4.5f);
			Assert.NotEqual(before.x, mountains.GetTextureOffset("_MainTex").x);
			h.Type("wait 7");
			Assert.False(plane.gameObject.activeSelf);

			// Skin 3 is loaded into a fresh game scene; 8 seconds later the horse sound is
			// printed.
			h.Model.SetSkin(3);
			SceneManager.Instance.LoadScene(SceneManager.Scenes.game, false);
			h.Take();
			h.Type("wait 8");
			Assert.Contains("[MasterAudio] sound horse", h.Take());

			// Scene 2 writes Screenshot0.png in the working folder, which is deleted here so the
			// next run starts without it.
			h.Type("scene 2", "wait 2");
			Assert.True(File.Exists("Screenshot0.png"));
			File.Delete("Screenshot0.png");
			Rigidbody2D demo = Object.FindObjectOfType<AutoPlay>().rBody;
			// The demo chick leans to -12.5 degrees, compared to one decimal place, and has moved
			// past x = 0.5; its play button loads the game again.
			Assert.Equal(-12.5f, demo.rotation, 1);
			Assert.True(demo.transform.position.x > 0.5f);
			h.Type("click MenuPlayButton", "wait 0.1");
			Assert.NotNull(Object.FindObjectOfType<GameMediator>());
			Assert.Equal(20010, VersionNumber.BundleVersionCode);
		}
	}

	[Fact]
	public void Analytics_EventsCarryTheFieldsTheirFlagsChooseAndTagsReachThePushService()
	{
		using (Harness h = new Harness().Welcome())
		{
			h.Take();
			AnalyticsManager.Instance.LogWelcomeScreen();
			AnalyticsManager.Instance.LogDistanceReached(12);
			AnalyticsManager.Instance.LogRateAccept();
			EveryplayManager.Instance.Share();
			EveryplayManager.Instance.ShowGallery();
			string sent = h.Take();
			// A fresh profile gives 1000 coins, 0 unlocked skins (the free skin 0 is not counted)
			// and an unfinished tutorial; distance_reached adds the score fields and the value
			// passed in.
			Assert.Contains("[Analytics] event welcome_screen {hardcurrency=1000, unlockedSkins=0, tutorialCompleted=False}", sent);
			Assert.Contains("[Analytics] event distance_reached {bestScore=0, lastScore=0, totalTries=0, currentSkin=0, hardcurrency=1000, unlockedSkins=0, tutorialCompleted=False, value=12}", sent);
			// Accepting to rate sets a push tag.
			Assert.Contains("[OneSignal] tag rated=true", sent);
			Assert.Contains("[Analytics] event every_play_share", sent);
			Assert.Contains("[Analytics] event every_play_gallery", sent);
			h.Type("tap right", "wait 0.3");
			h.Crash();
			// After a crash the push service gets the best score as the distance tag.
			Assert.Contains("[OneSignal] tag distance=" + h.Model.profile.BestScore, h.Take());
		}
	}
}
