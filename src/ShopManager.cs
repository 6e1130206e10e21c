using System;
using UnityEngine;
using OnlineServices;

/// <summary>
/// Lazily created singleton over the billing service, selling the premium gacha token.
/// </summary>
public class ShopManager : MonoBehaviour
{
	const string PREMIUM_TOKEN_ID = "premium_token";

	private static ShopManager instance = null;

	public static ShopManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ShopManager)) as ShopManager;

				if (instance == null)
				{
					instance = new GameObject("ShopManager").AddComponent<ShopManager>();
				}
			}

			return instance;
		}
	}

	public StoreProduct premiumToken;
	public Action PurchaseSuccess;
	public Action PurchaseFail;

	bool connected;

	public void Init()
	{
		Billing.Connect(OnConnected);
	}

	void OnConnected(bool success)
	{
		connected = success;
		if (success)
		{
			premiumToken = Billing.GetProduct(PREMIUM_TOKEN_ID);
		}
	}

	public bool IsReady()
	{
		return connected && premiumToken != null;
	}

	public void BuyGoldToken()
	{
		Billing.Purchase(PREMIUM_TOKEN_ID, OnPurchaseResult);
	}

	void OnPurchaseResult(PurchaseResult result)
	{
		if (result.IsSuccess)
		{
			AnalyticsManager.Instance.LogTransactionSuccess(result.Message, result.ProductId, premiumToken.priceAmount, premiumToken.currency, result.Receipt, result.Signature);
			if (PurchaseSuccess != null)
			{
				PurchaseSuccess();
			}
		}
		else
		{
			AnalyticsManager.Instance.LogTransactionFailed(result.Message);
			if (PurchaseFail != null)
			{
				PurchaseFail();
			}
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(this);
	}
}
