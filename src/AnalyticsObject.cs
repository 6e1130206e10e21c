/*
 * Copies the profile fields selected by the constructor's flags into a dictionary for an analytics
 * event, and optionally adds a message and an integer value.
 */
using System.Collections.Generic;

/// <summary>
/// Event data for AnalyticsManager: each flag adds one profile or score field.
/// </summary>
public class AnalyticsObject
{
	public Dictionary<string, object> data = new Dictionary<string, object>();

	public double BestScore { get; private set; }

	public AnalyticsObject(bool bestScore, bool lastScore, bool totalTries, bool currentSkin, bool hardcurrency, bool unlockedSkins, bool tutorialCompleted)
	{
		UserProfileVO profile = PogoChickManager.Instance.model.profile;
		// BestScore is kept even when the bestScore flag is false.
		BestScore = profile.BestScore;

		if (bestScore)
			data.Add("bestScore", profile.BestScore);
		if (lastScore)
			data.Add("lastScore", ScoreManager.LastScore);
		if (totalTries)
			data.Add("totalTries", profile.TotalTries);
		if (currentSkin)
			data.Add("currentSkin", profile.CurrentSkinId);
		if (hardcurrency)
			data.Add("hardcurrency", profile.Hardcurrency);
		if (unlockedSkins)
			data.Add("unlockedSkins", profile.UnlockedSkins.Count);
		if (tutorialCompleted)
			data.Add("tutorialCompleted", profile.IsTutorialCompleted);
	}

	public string Message
	{
		// The setters use the indexer, so setting one twice overwrites instead of throwing as Add
		// would.
		set { data["message"] = value; }
	}

	public int IntValue
	{
		set { data["value"] = value; }
	}
}
