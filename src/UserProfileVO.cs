/*
 * Holds the player profile as properties that LitJson's JsonMapper serializes, and ToString
 * returns that JSON. The constructor sets starting values: 1000 hard currency, zero best score,
 * tries and retention counters, an empty unlocked-skin list, and the connection, paid, rating,
 * notification and tutorial flags false.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class UserProfileVO  
{
	public bool IsTutorialCompleted { get; set; }
	public double nextRatePopuptime { get; set; }
	public bool IsConnectedToGameService { get; set; }
	public bool IsConnectedToFacebook { get; set; }
	public bool IsConnectedToTwitter { get; set; }
	public bool IsFacebookLike { get; set; }
	public bool IsTwitterFollow { get; set; }	
	public double BestScore { get; set; }
	public int TotalTries { get; set; }
	public int Hardcurrency { get; set; }
	public int CurrentSkinId { get; set; }
	public List<int> UnlockedSkins { get; set; }
    public bool IsPaidUser { get; set; }
	//retention
	public bool NotificationsAccepted {get;set;}
	public bool AppRated {get;set;}
	public int NextRetentionRewardTimer {get;set;}
	public int RetentionRewardsReceived {get;set;}

	public UserProfileVO() 
	{
        IsConnectedToGameService = false;
        IsConnectedToFacebook = false;
        IsConnectedToTwitter  = false;
        BestScore = 0;
        TotalTries = 0;
        Hardcurrency = 1000;

	    nextRatePopuptime = 0;

        IsPaidUser = false;

        UnlockedSkins = new List<int>();

        NotificationsAccepted = false;
		AppRated = false;
		NextRetentionRewardTimer = 0;
		RetentionRewardsReceived = 0;

		IsTutorialCompleted = false;
	}

    override public string ToString() 
	{
        // Returns JsonMapper's JSON text for this object instead of the type name.
        return JsonMapper.ToJson(this);
    }
}
