/*
 * Holds game tuning values as plain public fields: time step, skin colours, rewards and costs,
 * coin spawn distance, count range and spacing, and retention timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConfigVO  
{
	public float TimeStep;
	public List<Color32> skinColors;

	public int adsReward;
	public int silverTokenCost;

	public float firstCoinSpawnDistance;
	public int minCoinSpawn;
	public int maxCoinSpawn;
	public float coinSpacing;
	public List<int> retentionTimers;

	//retention
	public int retentionReward;
    public int rateReward;
	public int notificationReward;
	public int shareReward;
}
