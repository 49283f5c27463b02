/*
 * Runs one persistent shop object between the game's buy buttons and Unibiller's virtual-currency
 * balances. Awake publishes it as instance, keeps it across scene loads and hooks
 * OnPurchaseComplete, which must be in place for a finished purchase to be credited here.
 * PurchaseItem only starts a purchase; the goods arrive later through that callback, which credits
 * each currency that the products table lists for the id.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAP_Controller : MonoBehaviour {

	public static IAP_Controller instance;

	// What each real-money product of the shop gives: (virtual currency, amount).
	private static readonly Dictionary<string, KeyValuePair<string, int>[]> products = new Dictionary<string, KeyValuePair<string, int>[]> {
		{ "www.immortalfighterspro.pack1", new[] { Pack("BoosterX3", 5) } },
		{ "www.immortalfighterspro.pack2", new[] { Pack("BoosterX5", 5) } },
		{ "www.immortalfighterspro.pack3", new[] { Pack("BoosterX3", 5), Pack("BoosterX5", 5) } },
		{ "www.immortalfighterspro.coins100K", new[] { Pack("Coins", 100000) } },
		{ "www.immortalfighterspro.coins300K", new[] { Pack("Coins", 300000) } },
		{ "www.immortalfighterspro.coins1M", new[] { Pack("Coins", 1000000) } },
		{ "www.immortalfighterspro.ambrosia99", new[] { Pack("Ambrosia", 99) } },
		{ "www.immortalfighterspro.ambrosia250", new[] { Pack("Ambrosia", 250) } },
		{ "www.immortalfighterspro.ambrosia400", new[] { Pack("Ambrosia", 400) } },
		{ "www.immortalfighterspro.ambrosia1500", new[] { Pack("Ambrosia", 1500) } },
		{ "www.immortalfighterspro.ambrosia5000", new[] { Pack("Ambrosia", 5000) } }
	};

	private static KeyValuePair<string, int> Pack(string currency, int amount) {
		return new KeyValuePair<string, int>(currency, amount);
	}

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		// Assignment replaces any earlier handler, and a later Awake on another copy of this
		// component takes over both the handler and instance.
		Unibiller.onPurchaseComplete = OnPurchaseComplete;
	}

	/// <summary>
	/// Ids are matched exactly and case-sensitively; an unknown id credits nothing, and a listed
	/// one credits each pair in table order, so pack3 gives 5 BoosterX3 and then 5 BoosterX5.
	/// </summary>
	private void OnPurchaseComplete(string id) {
		KeyValuePair<string, int>[] contents;
		if (products.TryGetValue(id, out contents)) {
			foreach (KeyValuePair<string, int> c in contents) {
				Unibiller.CreditBalance(c.Key, c.Value);
			}
		}
	}

	public void PurchaseItem(string id) {
		Unibiller.initiatePurchase(id);
	}

	/// <summary>
	/// These currency names must match the table's strings exactly, or purchases credit balances
	/// that these getters never read.
	/// </summary>
	public int GetCoins() { return (int)Unibiller.GetCurrencyBalance("Coins"); }
	public void AddCoins(int num) { Unibiller.CreditBalance("Coins", num); }
	public void SpendCoins(int num) { Unibiller.DebitBalance("Coins", num); }

	public int GetAmbrosia() { return (int)Unibiller.GetCurrencyBalance("Ambrosia"); }
	public void AddAmbrosia(int num) { Unibiller.CreditBalance("Ambrosia", num); }
	public void SpendAmbrosia(int num) { Unibiller.DebitBalance("Ambrosia", num); }

	public int GetNumberOfBoosterX3() { return (int)Unibiller.GetCurrencyBalance("BoosterX3"); }
	public int GetNumberOfBoosterX5() { return (int)Unibiller.GetCurrencyBalance("BoosterX5"); }

	// A booster costs its price in ambrosia, and is bought only when the ambrosia covers it.
	public void AddBoosterX3(int price) {
		// One call credits exactly one booster, whatever the price.
		if (Unibiller.DebitBalance("Ambrosia", price)) {
			Unibiller.CreditBalance("BoosterX3", 1);
		}
	}

	public void AddBoosterX5(int price) {
		if (Unibiller.DebitBalance("Ambrosia", price)) {
			Unibiller.CreditBalance("BoosterX5", 1);
		}
	}
}
