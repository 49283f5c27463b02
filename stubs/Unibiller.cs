// Stand-in for the Unibill in-app purchase plug-in. Virtual currencies are kept for real, in PlayerPrefs.
// There is no store here: a real-money purchase answers unpaid, unless a test's own call says the next one pays.
using System;
using System.Globalization;
using UnityEngine;

public static class Unibiller
{
	static bool nextPurchasePays;

	public static Action<string> onPurchaseComplete;
	public static Action<string> onPurchaseFailed;

	public static decimal GetCurrencyBalance(string currencyId)
	{
		return decimal.Parse(PlayerPrefs.GetString("Unibill." + currencyId, "0"), CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		PlayerPrefs.SetString("Unibill." + currencyId, (GetCurrencyBalance(currencyId) + amount).ToString(CultureInfo.InvariantCulture));
	}

	public static bool DebitBalance(string currencyId, decimal amount)
	{
		if (GetCurrencyBalance(currencyId) < amount) return false;
		CreditBalance(currencyId, -amount);
		return true;
	}

	public static void initiatePurchase(string productId)
	{
		bool paid = nextPurchasePays;
		nextPurchasePays = false;
		Debug.Log("[store] " + productId + (paid ? " paid" : " not paid"));
		// The answer comes within this call, unlike Unibill, where the store replies later.
		if (paid) onPurchaseComplete?.Invoke(productId);
		else onPurchaseFailed?.Invoke(productId);
	}

	// For tests only: the next purchase is paid.
	public static void PayNextPurchaseForTest() { nextPurchasePays = true; }
}
