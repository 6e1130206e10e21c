/*
 * Checks single rules and their error paths: table-row parsing, input direction, face and
 * auto-play angle zones, scores and achievements, gacha draws, the shop, ads and offline screen,
 * audio mutes, UI state switching, list clamping, per-skin crash effects, button fades and profile
 * JSON. Some tests build bare GameObjects holding only the component under test and step Engine
 * frames by hand, with no scene loaded (a Harness without Welcome); others start at the welcome
 * screen and call model or manager methods directly. Error logs are checked as printed text, since
 * the Harness captures the console.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using DG.Tweening;
using Google2u;
using LitJson;
using OnlineServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = UIStateManager.UIState;

/// <summary>
/// The rules, branches and error paths the jobs rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// A body with no gravity, so only the rotation set here matters for what is checked.
	/// </summary>
	static Rigidbody2D Body(float rotation)
	{
		Rigidbody2D body = new GameObject("Body").AddComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.rotation = rotation;
		return body;
	}

	[Fact]
	public void TableCells_ColoursTakeThreeOrFourPartsAndBadCellsAreLoggedAndKeepTheirPlace()
	{
		using (Harness h = new Harness())
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// German formatting uses a decimal comma, so "4.5" and "0.2" still parsing as 4.5 and
			// 0.2 shows the row reads numbers without the current culture; the culture is restored
			// right after.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			GameConfigRow row = new GameConfigRow("CONFIG", "1,2,3|4,5,6,7|300,5,6,9,9", "x", "300,x,,3600", "1", "2", "3", "4", "5", "6", "7", "8", "4.5", "0.2");
			CultureInfo.CurrentCulture = culture;
			Assert.Equal(4.5f, row._FirstCoinSpawnDistance);
			Assert.Equal(0.2f, row._CoinSpacing);
			// Three parts give alpha 0, four are taken as they are, and "300,5,6,9,9" logs a wrong
			// count, logs 300 as not parsable, turns it into 0 and keeps the rest: (0,5,6,9).
			Assert.Equal(new Color32(1, 2, 3, 0), row._SkinColors[0]);
			Assert.Equal(new Color32(4, 5, 6, 7), row._SkinColors[1]);
			Assert.Equal(new Color32(0, 5, 6, 9), row._SkinColors[2]);
			// "300,x,,3600" keeps the bad "x" as 0 in its place and drops the empty entry, giving
			// 300, 0, 3600.
			Assert.Equal(new List<int> { 300, 0, 3600 }, row._RetentionTimers);
			PogoSkinListRow skin = new PogoSkinListRow("S", "7", " PC_SKIN_2 ", " SkinBoom ", "t", "2", "1", "TRUE", "false", "0", "", "", "", "");
			// Cells are trimmed, "TRUE" reads as true, and "1" is not a bool: it is logged and
			// becomes false.
			Assert.Equal("SkinBoom", skin._PrefabName);
			Assert.False(skin._IsNew);
			Assert.True(skin._IsUnlocked);
			string log = h.Take();
			Assert.Contains("ERROR: Incorrect number of parameters for Color32 in 1,2,3|4,5,6,7|300,5,6,9,9", log);
			Assert.Contains("ERROR: Error parsing 1,2,3|4,5,6,7|300,5,6,9,9 Component: 300 parameter 0 of variable _SkinColors", log);
			Assert.Contains("ERROR: Failed To Convert _TimeStep string: x to float", log);
			Assert.Contains("ERROR: Failed To Convert _RetentionTimers string: x to int", log);
			Assert.Contains("ERROR: Failed To Convert _IsNew string: 1 to bool", log);
			// A row id that is not in the table's id list gives null and an error.
			Assert.Null(GameConfig.Instance.GetRow("OTHER"));
			Assert.Contains("ERROR: OTHER is not a member of the rowIds enumeration.", h.Take());
		}
	}

	[Fact]
	public void Input_KeysPadAxisAndTouchesSetTheDirectionAndBothSidesKeepIt()
	{
		using (Harness h = new Harness())
		{
			InputController input = new GameObject("Input").AddComponent<InputController>();
			input.Enabled = true;
			// A held left arrow gives -1, and it stays -1 when touch 700 is added.
			Engine.Hold(KeyCode.LeftArrow);
			Engine.Frame();
			Assert.Equal(-1, input.Direction);
			h.Type("touch 700");
			Engine.Frame();
			Assert.Equal(-1, input.Direction);
			// With the key released, the touch alone gives 1; touch 400 gives 0 and touch 100
			// gives -1.
			Engine.Release(KeyCode.LeftArrow);
			Engine.Frame();
			Assert.Equal(1, input.Direction);
			h.Type("touch 400");
			Engine.Frame();
			Assert.Equal(0, input.Direction);
			h.Type("touch 100");
			Engine.Frame();
			Assert.Equal(-1, input.Direction);
			// "touch" with no position clears the touches, so the joystick button alone sets 1.
			h.Type("touch");
			Engine.Hold(KeyCode.JoystickButton5);
			Engine.Frame();
			Assert.Equal(1, input.Direction);
			Engine.Release(KeyCode.JoystickButton5);
			// An axis of -0.7 gives -1, while 0.3 is too small and gives 0.
			h.Type("axis -0.7");
			Engine.Frame();
			Assert.Equal(-1, input.Direction);
			h.Type("axis 0.3");
			Engine.Frame();
			Assert.Equal(0, input.Direction);
			// With input disabled, the direction stays 0 whatever is held.
			input.Enabled = false;
			Engine.Hold(KeyCode.RightArrow);
			Engine.Frame();
			Assert.Equal(0, input.Direction);
		}
	}

	[Fact]
	public void AngleZones_EyesAreScaredOutsideTheSafeAnglesAndAutoPlayLeansOnlyInsideItsZone()
	{
		using (Harness h = new Harness())
		{
			GameObject face = new GameObject("Skin");
			EyesManager eyes = face.AddComponent<EyesManager>();
			eyes.normalFace = new GameObject("normal");
			eyes.scaredFace = new GameObject("scared");
			eyes.deadFace = new GameObject("dead");
			// The safe range includes both ends: 30 and -45 show the normal face, 31 shows the
			// scared one.
			eyes.rBody = Body(30);
			Engine.Frame();
			Assert.True(eyes.normalFace.activeSelf);
			eyes.rBody.rotation = 31;
			Engine.Frame();
			Assert.True(eyes.scaredFace.activeSelf && !eyes.normalFace.activeSelf);
			eyes.rBody.rotation = -45;
			Engine.Frame();
			Assert.True(eyes.normalFace.activeSelf);
			// SetDead shows the dead face even at -46, where the scared face would be shown.
			eyes.rBody.rotation = -46;
			eyes.SetDead();
			Engine.Frame();
			Assert.True(eyes.deadFace.activeSelf && !eyes.scaredFace.activeSelf);

			AutoPlay lean = new GameObject("AutoPlay").AddComponent<AutoPlay>();
			// Inside its zone, an auto-play body at 5 degrees is leaned to -12.5 within half a
			// second; at 40, outside the zone, it is left alone.
			lean.rBody = Body(5);
			lean.safeZoneMinAngle = -45;
			lean.safeZoneMaxAngle = 30;
			Engine.Run(0.5f);
			Assert.Equal(-12.5f, lean.rBody.rotation, 2);
			lean.rBody.rotation = 40;
			Engine.Run(0.5f);
			Assert.Equal(40, lean.rBody.rotation, 2);
		}
	}

	[Fact]
	public void Score_TheBestOnlyRisesAndDistanceAchievementsUnlockFromIt()
	{
		using (Harness h = new Harness().Welcome())
		{
			// The second, lower score becomes LastScore but leaves the best at 12; both count as
			// tries, and the leaderboard gets 12.
			ScoreManager.SubmitScore(new Vector3(12, 3, 0));
			ScoreManager.SubmitScore(new Vector3(5, 3, 0));
			Assert.Equal(5, ScoreManager.LastScore);
			Assert.Equal(12, ScoreManager.GetBestScore());
			Assert.Equal(12, h.Model.profile.BestScore);
			Assert.Equal(2, h.Model.profile.TotalTries);
			Assert.Equal(12, LeaderboardManager.Instance.UserScore.floatScore);
			h.Take();
			// With a best of 12, Reach10 unlocks even with progress 0, Reach50 sends nothing, and
			// UnlockChicks sends its progress of 2.
			LeaderboardManager.Instance.SendAchievementProgress(LeaderboardManager.Achievements.Reach10, 0);
			LeaderboardManager.Instance.SendAchievementProgress(LeaderboardManager.Achievements.Reach50, 0);
			LeaderboardManager.Instance.SendAchievementProgress(LeaderboardManager.Achievements.UnlockChicks, 2);
			string sent = h.Take();
			Assert.Contains("[PlayServices] achievement Reach10 unlocked", sent);
			Assert.DoesNotContain("Reach50", sent);
			Assert.Contains("[PlayServices] achievement UnlockChicks +2", sent);
		}
	}

	[Fact]
	public void SkinDraws_RegularNeedsTheTokenCostPremiumDrawsOnlyLockedSkinsAndRandomModePicksUnlockedOnes()
	{
		using (Harness h = new Harness().Welcome())
		{
			// The first regular draw spends all 1000 starting coins on a new gacha skin, so a
			// second draw with 0 coins gives null.
			PogoSkinVO first = h.Model.PlayRegularGacha();
			Assert.True(first.IsNew && first.IsUnlocked && !first.IsNotGacha);
			Assert.Equal(0, h.Model.profile.Hardcurrency);
			Assert.Null(h.Model.PlayRegularGacha());
			// Two premium draws unlock the other two gacha skins; with all three unlocked a
			// premium draw gives null.
			for (int i = 0; i < 2; i++)
				Assert.True(h.Model.PlayPremiumGacha().IsNew);
			Assert.True(h.Model.IsAllGachaSkinsUnlocked());
			Assert.Null(h.Model.PlayPremiumGacha());
			// A regular draw with everything unlocked still takes coins but gives an old skin, so
			// the count stays 3.
			h.Model.AddHardcurrency(1000);
			Assert.False(h.Model.PlayRegularGacha().IsNew);
			Assert.Equal(3, h.Model.profile.UnlockedSkins.Count);
			// In random mode, 20 game starts must choose more than one skin and never -1.
			h.Model.RandomSkins(true);
			HashSet<int> picked = new HashSet<int>();
			for (int i = 0; i < 20; i++)
			{
				h.Model.OnGameStart();
				picked.Add(h.Model.profile.CurrentSkinId);
			}
			Assert.True(picked.Count > 1 && !picked.Contains(-1));
		}
	}

	[Fact]
	public void GachaScreen_TooFewCoinsNudgesUnpaidPurchasesCloseAdsRewardAndOfflineWarns()
	{
		using (Harness h = new Harness().Welcome())
		{
			// With 0 coins, the regular token spends nothing; it animates the gift button and the
			// coins label instead.
			h.Model.AddHardcurrency(-1000);
			h.Type("click ChicksButton", "wait 1.5", "scroll 0.3", "wait 0.2", "click GachaButton", "wait 1.5", "click RegularToken");
			Assert.Equal(0, h.Model.profile.Hardcurrency);
			Assert.True(DOTween.IsTweening(GameObject.Find("GiftButton").transform));
			Assert.True(DOTween.IsTweening(PogoChickManager.Instance.coinsMediator.coinsLabel));
			h.Type("tap back", "wait 1.5");
			Assert.Equal(State.WelcomeView, h.State);
			UIStateManager.Instance.SwitchState(State.GachaView, true, 3);
			h.Type("wait 1.5");
			h.Take();

			h.Type("click PremiumToken");
			string unpaid = h.Take();
			// A failed purchase is reported, closes the shop overlay and clears both purchase
			// callbacks.
			Assert.Contains("[Billing] purchase premium_token: not paid", unpaid);
			Assert.Contains("[Analytics] event transaction_failed", unpaid);
			Assert.Null(GameObject.Find("ShopOverlay"));
			Assert.Null(ShopManager.Instance.PurchaseSuccess);
			Assert.Null(ShopManager.Instance.PurchaseFail);

			// The rewarded ad mutes the Main bus for its length, unmutes it after, and pays 300
			// coins; its callback is cleared.
			h.Type("click GiftButton");
			string ad = h.Take();
			Assert.Contains("[MasterAudio] bus Main muted", ad);
			Assert.Contains("[MasterAudio] bus Main unmuted", ad);
			Assert.Equal(300, h.Model.profile.Hardcurrency);
			Assert.Null(AdsManager.Instance.RewardedAdsComplete);

			// Purchases succeed only while this is on, so it is turned back off right after the
			// paid draw.
			Billing.AnswerPaidForTests(true);
			h.Type("click PremiumToken", "wait 9");
			Billing.AnswerPaidForTests(false);
			Assert.Contains("[Analytics] event transaction_success", h.Take());
			Assert.Single(h.Model.profile.UnlockedSkins);
			h.Type("click AgainButton", "wait 1", "tap back", "wait 1.5");
			Assert.Equal(State.WelcomeView, h.State);

			// With the network off, the premium price reads Offline and the token only opens a
			// dialog.
			h.Type("network off");
			h.Take();
			UIStateManager.Instance.SwitchState(State.GachaView, true, 3);
			h.Type("wait 1.5");
			Assert.Contains("text PremiumPrice: Offline", h.Look());
			h.Type("click PremiumToken");
			Assert.Contains("[Dialog] Shop unavailable: Connect to the internet to buy golden tokens.", h.Take());
		}
	}

	[Fact]
	public void Audio_ATemporaryMuteLeavesAloneWhatThePlayerTurnedOff()
	{
		using (Harness h = new Harness().Welcome())
		{
			// Sound effects are off by the player's choice, so the temporary mute and unmute
			// change only the playlist and never the Main bus.
			AudioPlayer.ToggleSFX();
			h.Take();
			AudioPlayer.MuteAudio();
			AudioPlayer.UnmuteAudio();
			string log = h.Take();
			Assert.DoesNotContain("bus Main", log);
			Assert.Contains("[MasterAudio] playlist muted", log);
			Assert.Contains("[MasterAudio] playlist unmuted", log);
			// The song already started at welcome, so this call prints no new song line.
			AudioPlayer.PlayMusic();
			Assert.DoesNotContain("song", h.Take());
		}
	}

	[Fact]
	public void UIStates_SwitchesAreDroppedWhileATransitionRuns()
	{
		using (Harness h = new Harness().Welcome())
		{
			// The click starts a transition; a switch to the gacha asked during it is dropped, and
			// the selection screen still comes up.
			h.Type("click ChicksButton");
			Assert.True(UIStateManager.Instance.isTransitioning);
			UIStateManager.Instance.SwitchState(State.GachaView, false, -1);
			h.Type("tap right", "wait 1.5");
			Assert.Equal(State.ChickSelectionView, h.State);
			Assert.False(UIStateManager.Instance.isTransitioning);

			// A manager outside the loaded game whose target prefab is not found logs an error
			// with its object's name and leaves isTransitioning false, so later switches are not
			// blocked.
			UIStateManager unloaded = new GameObject("Unloaded").AddComponent<UIStateManager>();
			unloaded.RegisterState(State.GameView, "Prefabs/UI/GameView", false);
			unloaded.RegisterState(State.GachaView, "Prefabs/UI/GachaView", false);
			unloaded.SwitchState(State.GachaView, false, -1);
			Assert.Contains("ERROR: Unloaded (UIStateManager) State prefab not found", h.Take());
			Assert.False(unloaded.isTransitioning);
		}
	}

	[Fact]
	public void ChickSelection_ClampsTheScrolledIndexAndCountsUnlockedSkinsOnEachShow()
	{
		using (Harness h = new Harness().Welcome())
		{
			// One draw makes 2 of 4 skins unlocked.
			h.Model.PlayRegularGacha();
			// Shown twice, so the count is known to be worked out again on each show; scrolling to
			// 1.4 stops at the last entry and -0.3 at the first.
			for (int show = 0; show < 2; show++)
			{
				h.Type("click ChicksButton", "wait 1.5");
				Assert.Contains("text CountLabel: 2/4", h.Look());
				h.Type("scroll 1.4");
				Assert.Contains("text NameLabel: Random chick", h.Look());
				h.Type("scroll -0.3");
				Assert.Contains("text NameLabel: Chick", h.Look());
				h.Type("click CloseButton", "wait 1.5");
			}
			Assert.Equal(State.WelcomeView, h.State);
		}
	}

	[Fact]
	public void Skins_JumpWithTheirOwnSoundBurstOnACrashAndTheKnightNeighsUntilThen()
	{
		using (Harness h = new Harness().Welcome())
		{
			// A skin set during a run takes effect on the chick made after the crash, so each skin
			// check crashes once before looking.
			h.Model.SetSkin(2);
			h.Type("tap right", "wait 0.3");
			h.Crash();
			h.Take();
			h.Type("wait 3");
			Assert.Contains("[MasterAudio] sound pc_sfx_spring", h.Take());

			// The Boom chick's crash plays its sound, spawns particles and removes the visual.
			h.Model.SetSkin(1);
			h.Type("tap right", "wait 0.3");
			h.Crash();
			h.Type("tap right", "wait 1");
			h.Crash(false);
			Assert.Contains("[MasterAudio] sound pc_sfx_skin_boom", h.Take());
			Assert.NotNull(GameObject.Find("BoomParticles(Clone)"));
			Assert.Null(GameObject.Find("SkinHolder/Visual"));
			h.Type("wait 2");

			h.Model.SetSkin(3);
			h.Type("tap right", "wait 0.3");
			h.Crash();
			h.Type("wait 8");
			Assert.Contains("sound horse", h.Take());
			// The knight chick's part is switched off when it crashes.
			h.Type("tap right", "wait 0.5");
			KnightChick knight = h.Chick.GetComponentInChildren<KnightChick>();
			h.Crash(false);
			Assert.False(knight.enabled);
		}
	}

	[Fact]
	public void GameButtons_LightUpWithInputAndPauseFadesThemOutAndBack()
	{
		using (Harness h = new Harness().Welcome())
		{
			// Holding left raises the left button's alpha past 0.7; pausing fades it to 0, and
			// resuming brings it back past 0.4.
			Image left = GameObject.Find("LeftButton").GetComponent<Image>();
			h.Type("hold left", "wait 0.6");
			Assert.True(left.color.a > 0.7f);
			h.Type("release left", "wait 0.1", "pause", "wait 0.6");
			Assert.Equal(0, left.color.a, 2);
			h.Type("resume", "wait 0.6");
			Assert.True(left.color.a > 0.4f);
		}
	}

	[Fact]
	public void ScenePieces_ASignWithoutAKeyIsLogged()
	{
		using (Harness h = new Harness())
		{
			// The error is printed as soon as the component is added without a key.
			new GameObject("Sign").AddComponent<LocalizedTextMesh>();
			Assert.Contains("ERROR: Please set the KeyValue that should be used for this TextMesh (Sign)", h.Take());
		}
	}

	[Fact]
	public void AnalyticsAndProfile_OverTenParametersIsLoggedAndTheProfileJsonRoundTrips()
	{
		using (Harness h = new Harness().Welcome())
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			// 11 parameters exceed the limit, so a warning with the count is printed, yet the
			// event is still printed.
			for (int i = 0; i < 11; i++)
				data.Add("p" + i, i);
			typeof(AnalyticsManager).GetMethod("LogCustomEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AnalyticsManager.Instance, new object[] { "big", data });
			string log = h.Take();
			Assert.Contains("Too many params, event will not be logged ! 11", log);
			Assert.Contains("[Analytics] event big {p0=0", log);

			// Profile JSON written with ToString and read back gives the same text, the unlocked
			// skin list and a fractional best score.
			UserProfileVO profile = new UserProfileVO { BestScore = 12.5, TotalTries = 3, CurrentSkinId = 2, nextRatePopuptime = 7, IsPaidUser = true };
			profile.UnlockedSkins.Add(2);
			UserProfileVO back = JsonMapper.ToObject<UserProfileVO>(profile.ToString());
			Assert.Equal(profile.ToString(), back.ToString());
			Assert.Equal(new List<int> { 2 }, back.UnlockedSkins);
			Assert.Equal(12.5, back.BestScore);
		}
	}
}
