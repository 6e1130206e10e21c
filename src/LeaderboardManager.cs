/*
 * Finds or creates one LeaderboardManager, which is kept across scene loads, and passes sign-in,
 * scores, achievements and the leaderboard screen to PlayServices. Init starts sign-in, and the
 * result sets IsReady and is saved to the profile.
 */
using UnityEngine;
using OnlineServices;

/// <summary>
/// Lazily created singleton over the sign-in and leaderboard service.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
	/// <summary>
	/// Each name, through ToString, is the achievement id sent to PlayServices.
	/// </summary>
	public enum Achievements { CollectCorn, UnlockChicks, UnlockChickType5, PlayGames, Reach10, Reach50, Reach100 }

	private static LeaderboardManager instance = null;

	public static LeaderboardManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(LeaderboardManager)) as LeaderboardManager;

				if (instance == null)
				{
					instance = new GameObject("LeaderboardManager").AddComponent<LeaderboardManager>();
				}
			}

			return instance;
		}
	}

	public bool IsReady { get; private set; }

	public LeaderboardScore UserScore
	{
		get { return PlayServices.LocalUserScore; }
	}

	public void Init()
	{
		PlayServices.SignIn(OnSignedIn);
	}

	void OnSignedIn(bool success)
	{
		IsReady = success;
		// Failed sign-ins are saved too, as not connected.
		PogoChickManager.Instance.model.SetConnectedToGameService(success);
	}

	/// <summary>
	/// A count above zero increments the achievement; otherwise the distance achievements unlock
	/// once the best score reaches them, and UnlockChickType5 unlocks.
	/// </summary>
	public void SendAchievementProgress(Achievements achievement, int count)
	{
		// A count of 3 increments the achievement by 3 and skips the checks below.
		if (count > 0)
		{
			PlayServices.IncrementAchievement(achievement.ToString(), count);
			return;
		}

		float best = ScoreManager.GetBestScore();
		// With a best score of 60, Reach10 and Reach50 unlock, but Reach100 does not.
		if ((achievement == Achievements.Reach10 && best >= 10)
			|| (achievement == Achievements.Reach50 && best >= 50)
			|| (achievement == Achievements.Reach100 && best >= 100)
			|| achievement == Achievements.UnlockChickType5)
		{
			PlayServices.UnlockAchievement(achievement.ToString());
		}
	}

	public void SubmitScore(float score)
	{
		PlayServices.ReportScore(score);
	}

	public void ShowGooglePlayUI()
	{
		PlayServices.ShowLeaderboard();
		AnalyticsManager.Instance.LogOpenLeaderboard();
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
