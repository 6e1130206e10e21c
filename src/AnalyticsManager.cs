/*
 * Sends gameplay and store events to Unity Analytics, and a few of them also set OneSignal tags. A
 * single component is shared through Instance, which finds one in the scene or creates one, and
 * Awake keeps it across scene loads. Init sets the user id and gender. Each Log method builds an
 * AnalyticsObject from seven boolean arguments and fills Message or IntValue where needed. It then
 * passes that object's data dictionary to LogCustomEvent with a constant event name from
 * AnalyticsEventList.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour 
{
    /// <summary>
    /// Cached by Instance, and stays null until the first access.
    /// </summary>
    private static AnalyticsManager instance = null;

    /// <summary>
    /// OneSignal tag key under which LogGameOver reports the best score.
    /// </summary>
    string distanceTag = "distance";

    public static AnalyticsManager Instance
    {
        get
        {
            // Unity's overloaded equality also treats a destroyed component as null, so after
            // destruction the next access searches the scene again.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;

                if (instance == null)
                {
                    // With no component in the scene, a new GameObject is created to host one, so
                    // Instance does not return null.
                    instance = new GameObject("AnalyticsManager").AddComponent<AnalyticsManager>();
                }
            }

            return instance;
        }
    }

    public void Init()
    {
        // Gender is reported as unknown, and the device's unique identifier becomes the analytics
        // user id.
        UnityEngine.Analytics.Analytics.SetUserGender(Gender.Unknown);
        UnityEngine.Analytics.Analytics.SetUserId(SystemInfo.deviceUniqueIdentifier);
    }

    void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
    {
        // Dictionaries with more than ten entries, such as eleven, produce an error log naming the
        // event and the count.
        if(eventData.Count>10)
        {
            Debug.LogError(this + " " + eventName + " Too many params, event will not be logged ! " + eventData.Count);
        }

        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
    }

    public void LogEvent(string eventName)
    {
        // An empty dictionary is sent directly, without going through LogCustomEvent's size check.
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
    }

    public void LogAppStarted()
    {
        // All seven flags are false here, which no other event in this class does.
        AnalyticsObject analyticsObject = new AnalyticsObject(false, false, false, false, false, false, false);
        LogCustomEvent(AnalyticsEventList.APP_STARTED, analyticsObject.data);
    }

    public void LogWelcomeScreen()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(false, false, false, false, true, true, true);
        LogCustomEvent(AnalyticsEventList.WELCOME_SCREEN, analyticsObject.data);
    }

    public void LogNewGame()
    {
        // Differs from the welcome screen's flags only in the second, third and fourth arguments,
        // which are true here.
        AnalyticsObject analyticsObject = new AnalyticsObject(false, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.NEW_GAME, analyticsObject.data);
    }

    public void LogGameOver()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);

        // The tag value is the best score as text, read from the same AnalyticsObject that is
        // logged below.
        OneSignal.SendTag(distanceTag, analyticsObject.BestScore.ToString());

        LogCustomEvent(AnalyticsEventList.GAME_OVER, analyticsObject.data);
    }

    public void LogFacebookPrompted()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(false, true, true, false, true, true, true);
        LogCustomEvent(AnalyticsEventList.FACEBOOK_PROMPTED, analyticsObject.data);
    }

    public void LogFacebookConnected()
    {
        // Sets the OneSignal tag facebook to true before the event is logged.
        OneSignal.SendTag("facebook", "true");

        AnalyticsObject analyticsObject = new AnalyticsObject(false, true, true, false, true, true, true);
        LogCustomEvent(AnalyticsEventList.FACEBOOK_CONNECTED, analyticsObject.data);
    }

    public void LogOpenLeaderboard()
    {
        // Differs from the game-over flags only in the fourth argument, which is false here.
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, false, true, true, true);
        LogCustomEvent(AnalyticsEventList.OPEN_LEADERBOARD, analyticsObject.data);
    }

    public void LogPressShare()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.PRESS_SHARE, analyticsObject.data);
    }

    public void LogRatePrompt()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.RATE_PROMPT, analyticsObject.data);
    }

    public void LogRateAccept()
    {
        // LogRateAccept and LogRateDeny set the same rated tag, to true or false, so the latest
        // answer replaces the earlier one.
        OneSignal.SendTag("rated", "true");

        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.RATE_ACCEPT, analyticsObject.data);
    }

    public void LogRateDeny()
    {
        OneSignal.SendTag("rated", "false");

        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.RATE_DENY, analyticsObject.data);
    }

    public void LogRateRemind()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.RATE_REMIND, analyticsObject.data);
    }

    public void LogRatebutton()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(false, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.RATE_BUTTON, analyticsObject.data);
    }

    public void LogEveryPlayGallery()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(false, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.EVERY_PLAY_GALLERY, analyticsObject.data);
    }

    public void LogEveryPlayShare()
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        LogCustomEvent(AnalyticsEventList.EVERY_PLAY_SHARE, analyticsObject.data);
    }

	public void LogGachaButtonPressed(string from)
	{
		AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
		LogCustomEvent(AnalyticsEventList.GACHA_BUTTON_PRESSED, analyticsObject.data);
	}

	public void LogGachaNormal()
	{
		AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
		LogCustomEvent(AnalyticsEventList.GACHA_NORMAL_TOKEN, analyticsObject.data);
	}

	public void LogGachaPremium()
	{
		AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
		LogCustomEvent(AnalyticsEventList.GACHA_PREMIUM_TOKEN, analyticsObject.data);
	}

    public void LogTransactionSuccess(string message, string productId, decimal price, string currency, string receipt, string signature)
    {
        // The purchase is first recorded through Unity's Transaction call with the store receipt
        // and signature, and then logged again as a custom event that carries the message.
        UnityEngine.Analytics.Analytics.Transaction(productId, price, currency, receipt, signature);

        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        analyticsObject.Message = message;
        LogCustomEvent(AnalyticsEventList.TRANSACTION_SUCCESS, analyticsObject.data);
    }

    public void LogTransactionFailed(string message)
    {
        AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
        // The failure message is attached to the AnalyticsObject before its data is passed on.
        analyticsObject.Message = message;
        LogCustomEvent(AnalyticsEventList.TRANSACTION_FAILED, analyticsObject.data);
    }

	public void LogAdsPressed(string from)
	{
		AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
		LogCustomEvent(AnalyticsEventList.ADS_PRESSED, analyticsObject.data);
	}

	public void LogCoinCollected()
	{
		AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
		LogCustomEvent(AnalyticsEventList.COIN_COLLECTED, analyticsObject.data);
	}

	public void LogDistanceReached(int value)
	{
		AnalyticsObject analyticsObject = new AnalyticsObject(true, true, true, true, true, true, true);
		// The reached distance is stored in IntValue before the data is passed on.
		analyticsObject.IntValue = value;
		LogCustomEvent(AnalyticsEventList.DISTANCE_REACHED, analyticsObject.data);
	}

    void Awake()
    {
        // Passing the component keeps its GameObject alive across scene loads, so the cached
        // instance stays valid.
        DontDestroyOnLoad(this);
    }
}
