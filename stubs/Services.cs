// Stand-ins for the online services behind the game's wrappers (LeaderboardManager, ShopManager,
// AdsManager, PogoUtils.ShowPopup): a sign-in and leaderboard service, a billing service, a
// rewarded-video ad network and a native dialog. None is the real service: sign-in succeeds,
// scores and achievements are printed, billing answers every purchase unpaid, an ad counts as
// watched, a dialog is printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnlineServices
{
	public class LeaderboardScore
	{
		public float floatScore;
	}

	public static class PlayServices
	{
		public static LeaderboardScore LocalUserScore = new LeaderboardScore();

		public static void SignIn(Action<bool> onResult)
		{
			Debug.Log("[PlayServices] signed in");
			onResult(true);
		}

		public static void ReportScore(float score)
		{
			LocalUserScore.floatScore = Math.Max(LocalUserScore.floatScore, score);
			Debug.Log("[PlayServices] score " + score);
		}

		public static void IncrementAchievement(string id, int steps) { Debug.Log("[PlayServices] achievement " + id + " +" + steps); }

		public static void UnlockAchievement(string id) { Debug.Log("[PlayServices] achievement " + id + " unlocked"); }

		public static void ShowLeaderboard() { Debug.Log("[PlayServices] leaderboard shown, best " + LocalUserScore.floatScore); }
	}

	public class StoreProduct
	{
		public string id, price, currency;
		public decimal priceAmount;
	}

	public class PurchaseResult
	{
		public bool IsSuccess;
		public string Message, ProductId, Receipt, Signature;
	}

	public static class Billing
	{
		static readonly Dictionary<string, StoreProduct> catalogue = new Dictionary<string, StoreProduct>
		{
			{ "premium_token", new StoreProduct { id = "premium_token", price = "$0.99", priceAmount = 0.99m, currency = "USD" } }
		};
		static bool answerPaid;

		/// <summary>Only a test may call this; the store otherwise answers every purchase unpaid.</summary>
		public static void AnswerPaidForTests(bool paid) { answerPaid = paid; }

		public static void Connect(Action<bool> onResult)
		{
			Debug.Log("[Billing] connected");
			onResult(true);
		}

		public static StoreProduct GetProduct(string id)
		{
			StoreProduct product;
			return catalogue.TryGetValue(id, out product) ? product : null;
		}

		public static void Purchase(string id, Action<PurchaseResult> onResult)
		{
			Debug.Log("[Billing] purchase " + id + (answerPaid ? ": paid" : ": not paid"));
			onResult(new PurchaseResult { IsSuccess = answerPaid, ProductId = id, Message = answerPaid ? "paid" : "payment declined" });
		}
	}

	public static class RewardedVideo
	{
		public static void Configure(string zoneId) { Debug.Log("[Ads] zone " + zoneId + " ready"); }

		public static void Show(string zoneId, Action<bool> onFinished)
		{
			Debug.Log("[Ads] video of zone " + zoneId + " watched");
			onFinished(true);
		}
	}

	public static class NativeDialog
	{
		public static void Show(string title, string message) { Debug.Log("[Dialog] " + title + ": " + message); }
	}
}
