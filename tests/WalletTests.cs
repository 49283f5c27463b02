using UnityEngine;
using Xunit;

// The wallet: gameSystemInformationStorage over IAP_Controller and the Unibill balances.
public class WalletTests
{
	gameSystemInformationStorage storage;

	public WalletTests()
	{
		Engine.Reset();
		Engine.Build(() =>
		{
			new GameObject("audio").AddComponent<MyAudioController>();
			new GameObject("IAP_Controller_Spawn").AddComponent<IAP_Controller>();
			GameObject spawn = new GameObject("gameSystemInformationStorage_Spawn");
			storage = spawn.AddComponent<gameSystemInformationStorage>();
			storage.uiCoins = new GameObject("coins").AddComponent<GUIText>();
			storage.uiAmbrosia = new GameObject("ambrosia").AddComponent<GUIText>();
		});
		Engine.Frame();
	}

	[Fact]
	public void ABoosterIsBoughtOnlyWhenTheAmbrosiaCoversIt()
	{
		storage.AddAmbrosia(15);
		storage.AddBoosterX5(20);
		Assert.Equal(0, IAP_Controller.instance.GetNumberOfBoosterX5());
		Assert.Equal(15, storage.GetAmbrosia());

		storage.AddBoosterX3(10);
		Assert.Equal(1, IAP_Controller.instance.GetNumberOfBoosterX3());
		Assert.Equal(5, storage.GetAmbrosia());
	}

	[Fact]
	public void AmbrosiaIsExchangedForCoinsOnlyWhenThereIsEnough()
	{
		storage.AddAmbrosia(100);
		storage.ExachangeAmbrosiaAndGetCoins(99, 100000);
		Assert.Equal(1, storage.GetAmbrosia());
		Assert.Equal(100000, storage.GetCoins());

		storage.ExachangeAmbrosiaAndGetCoins(99, 100000);
		Assert.Equal(1, storage.GetAmbrosia());
		Assert.Equal(100000, storage.GetCoins());
	}

	[Fact]
	public void ARealMoneyPurchaseAnswersUnpaidAndCreditsNothing()
	{
		storage.PurchaseItem("www.immortalfighterspro.coins100K");
		IAP_Controller.instance.PurchaseItem("www.immortalfighterspro.ambrosia99");
		Assert.Equal(0, storage.GetCoins());
		Assert.Equal(0, storage.GetAmbrosia());

		Unibiller.PayNextPurchaseForTest();
		storage.PurchaseItem("www.immortalfighterspro.ambrosia250");
		Assert.Equal(250, storage.GetAmbrosia());
		Assert.Equal("250", storage.uiAmbrosia.text);
	}
}
