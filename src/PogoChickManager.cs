using System;
using UnityEngine;
using Google2u;
using Zenrorel.Model;

/// <summary>
/// Singleton kept across scenes that owns the config and model, starts the services and registers
/// the UI states.
/// </summary>
public class PogoChickManager : MonoBehaviour
{
	/// <summary>
	/// The name "Player", from ToString, is used as the tag on the chick's parts.
	/// </summary>
	public enum Tags { Player }

	private static PogoChickManager instance;

	public GameModel model;
	public GameConfigVO config;
	public CoinsMediator coinsMediator;
	public Action Ready;

	public static PogoChickManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(PogoChickManager)) as PogoChickManager;

				if (instance == null)
				{
					instance = new GameObject("PogoChickManager").AddComponent<PogoChickManager>();
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Without this, a scene load would destroy the manager that holds the model.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// coinsMediator must be set before this runs, and Init is meant to run once.
	/// </summary>
	public void Init()
	{
		GameConfigRow row = GameConfig.Instance.GetRow(GameConfig.rowIds.CONFIG);
		config = new GameConfigVO();
		config.TimeStep = row._TimeStep;
		config.skinColors = row._SkinColors;
		config.adsReward = row._AdsReward;
		config.silverTokenCost = row._SilverTokenCost;
		config.firstCoinSpawnDistance = row._FirstCoinSpawnDistance;
		config.minCoinSpawn = row._MinCoinToSpawn;
		config.maxCoinSpawn = row._MaxCoinToSpawn;
		config.coinSpacing = row._CoinSpacing;
		config.retentionTimers = row._RetentionTimers;
		config.retentionReward = row._RetentionReward;
		config.rateReward = row._RateReward;
		config.notificationReward = row._NotificationReward;
		config.shareReward = row._ShareReward;

		// Created before the services start, since they reach it through Instance.model when
		// signing in or logging.
		model = new GameModel(config);
		coinsMediator.Init(model);

		// Init comes before the first event is logged.
		AnalyticsManager.Instance.Init();
		AnalyticsManager.Instance.LogAppStarted();
		AudioPlayer.Init();
		EveryplayManager.Instance.Init();
		LeaderboardManager.Instance.Init();
		ShopManager.Instance.Init();
		AdsManager.Instance.Init();

		// GameView is registered first, so it is the current state while the preloading runs.
		UIStateManager.Instance.RegisterState(UIStateManager.UIState.GameView, "Prefabs/UI/GameView", true);
		UIStateManager.Instance.RegisterState(UIStateManager.UIState.WelcomeView, "Prefabs/UI/WelcomeView", true);
		UIStateManager.Instance.RegisterState(UIStateManager.UIState.ChickSelectionView, "Prefabs/UI/ChickSelectionView", false);
		UIStateManager.Instance.RegisterState(UIStateManager.UIState.GachaView, "Prefabs/UI/GachaView", false);

		// Subscribed once the states are registered, because both handlers switch states.
		model.GameStart += OnGameStart;
		model.GameOver += OnGameOver;

		// Raised last, after the model, services and states all exist.
		if (Ready != null)
		{
			Ready();
		}
	}

	public bool IsInternetAvailable()
	{
		// Any reachability other than NotReachable counts as available.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	void OnGameStart()
	{
		UIStateManager.Instance.SwitchState(UIStateManager.UIState.GameView, false, -1);
	}

	void OnGameOver()
	{
		AnalyticsManager.Instance.LogGameOver();
		// Game over returns to WelcomeView, passing the game scene's index.
		UIStateManager.Instance.SwitchState(UIStateManager.UIState.WelcomeView, true, (int)SceneManager.Scenes.game);
	}

	void OnApplicationPause(bool paused)
	{
		// A pause before Init has no model, so it is skipped.
		if (model != null)
		{
			model.OnGamePaused();
		}
	}
}
