using System;
using UnityEngine;
using OnlineServices;

/// <summary>
/// Lazily created singleton over the rewarded-video ad network.
/// </summary>
public class AdsManager : MonoBehaviour
{
	private static AdsManager instance = null;

	public static AdsManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;

				if (instance == null)
				{
					instance = new GameObject("AdsManager").AddComponent<AdsManager>();
				}
			}

			return instance;
		}
	}

	public Action RewardedAdsComplete;

	ADCVideoZone rewardedZone;

	public void Init()
	{
		rewardedZone = new ADCVideoZone("rewarded", ADCVideoZoneType.V4VC);
		RewardedVideo.Configure(rewardedZone.zoneId);
	}

	public void ShowRewardedVideoAd()
	{
		RewardedVideo.Show(rewardedZone.zoneId, OnVideoFinished);
	}

	/// <summary>
	/// A watched video pays the configured reward in coins; RewardedAdsComplete is raised either
	/// way, so a skipped or failed video still ends what its caller started.
	/// </summary>
	void OnVideoFinished(bool watched)
	{
		if (watched)
		{
			PogoChickManager.Instance.model.AddHardcurrency(PogoChickManager.Instance.config.adsReward);
		}
		if (RewardedAdsComplete != null)
		{
			RewardedAdsComplete();
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
