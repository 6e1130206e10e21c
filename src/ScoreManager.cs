/*
 * Tracks the last run's score and the best score, reading the best lazily from the profile model
 * on first use. SubmitScore takes the camera's x position as the distance, stores it as LastScore
 * and passes it to SaveBestScore. SaveBestScore keeps the larger value and pushes it to the
 * leaderboard and the model.
 */
using UnityEngine;

public class ScoreManager 
{
    private static float bestScore = 0;
    
	public static float LastScore { get; private set; }

    private static bool scoreLoaded = false;

    public static void LoadBestScore()
    {
        bestScore = (float)PogoChickManager.Instance.model.profile.BestScore;

        scoreLoaded = true;
    }

    public static void SaveBestScore(float score)
    {
        if (score > bestScore)
        {
            bestScore = score;
        }

        LeaderboardManager.Instance.SubmitScore(bestScore);
        PogoChickManager.Instance.model.SetNewBestScore(bestScore);
        
        if (LeaderboardManager.Instance.IsReady)
        {
            LeaderboardManager.Instance.UserScore.floatScore = bestScore;
        }
    }

    public static float GetBestScore()
    {
        if (!scoreLoaded)
        {
            LoadBestScore();
        }

        return bestScore;
    }

    public static void SubmitScore(Vector3 cameraPosition)
    {
        if (!scoreLoaded)
        {
            LoadBestScore();
        }

        // Example: with a best of 120 and a camera x of 95, LastScore becomes 95 while 120 is
        // submitted again.
        float distance = cameraPosition.x;

        PogoChickManager.Instance.model.SubmitScore();

        LastScore = distance;

        SaveBestScore(distance);
    }
}
