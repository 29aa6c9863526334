// Upgrades, riders and the in-app store, and the rules they rest on: StoreManager's prices,
// limits and currencies, BuyCharacter, BuyLife, InAppData's amounts and the purchase callbacks.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StoreTests
{
	// What the last "screen" command printed.
	static string LastScreen(Play.Run run)
	{
		return run.Output.Substring(run.Output.LastIndexOf("> screen"));
	}

	// A profile file of its own, with the phone's bridge up. (StoreManager reads the levels once a process,
	// so rules that need a fresh store run in the example.)
	static void Profile()
	{
		Play.OwnProfile();
		if (AndroidInterface.Activity == null)
		{
			AndroidInterface.InitActivity();
		}
		AndroidJavaObject.Calls.Clear();
	}

	// A shield and five nitro levels bought on the Upgrades screen; at level 5 the buy button
	// gives way to "full", and a further tap there takes nothing.
	[Fact]
	public void UpgradesTakeCoinsSaveLevelsAndShowFullAtLevelFive()
	{
		Play.Run run = Play.Example(new[] { "COINS\tint\t20000" }, "wait 12", "tap 400 755", "wait 8", "tap 385 287",
			"tap 375 457", "tap 375 457", "tap 375 457", "tap 375 457", "tap 375 457", "tap 375 457", "screen");
		string screen = LastScreen(run);
		Assert.Contains("box UpgradeFull at (334, 425", screen);
		Assert.DoesNotContain("button BuyButton at (334, 435", screen);
		Assert.Contains("label MiddleAlignedWhite \"11\"", screen);
		Assert.Contains("label MiddleAlignedBlack \"3850\"", screen);
		Assert.Equal("5", run.Saved("NITRO_LEVEL"));
		Assert.Equal("11", run.Saved("SHIELD_COUNT"));
		Assert.Equal("3850", run.Saved("COINS"));
	}

	// The tray swiped to Bella, her price shown, the key button buys and equips her: coins taken,
	// saved as bought and selected, and her model replaces the rider's.
	[Fact]
	public void RiderBoughtWithCoinsIsSavedAndSwapsTheModel()
	{
		Play.Run run = Play.Example(new[] { "COINS\tint\t35000" }, "wait 12", "tap 280 755", "wait 1", "swipe right", "wait 1",
			"screen", "tap 95 215", "wait 1", "find PaajiWithScooter/Bella", "find PaajiWithScooter/Chopper");
		Assert.Contains("button Key_Buy at (25, 110", run.Output);
		Assert.Contains("label MiddleAlignedYellow \"30000\"", run.Output);
		Assert.Contains("PaajiWithScooter/Bella at (-0.36, 0.00, -10.00) active", run.Output);
		Assert.Contains("> find PaajiWithScooter/Chopper\nnot found", run.Output);
		Assert.Equal("5000", run.Saved("COINS"));
		Assert.Equal("1", run.Saved("IS_BELLA_BOUGHT"));
		Assert.Equal("1", run.Saved("SELECTED_BIKER"));
	}

	// Prices and texts come from the phone; a buy button asks the phone's billing, which answers
	// unpaid, so no coins arrive.
	[Fact]
	public void StoreShowsThePhonesPricesAndAsksBillingWhichCreditsNothing()
	{
		Play.Run run = Play.Example("wait 12", "tap 400 755", "wait 8", "tap 240 745", "wait 1",
			"send AndroidInterface InitStorePrice stack_of_coins~$0.99USD", "send AndroidInterface InitStoreDesc stack_of_coins~A stack",
			"wait 0.2", "screen", "tap 375 302", "send AndroidInterface CoinsPurchased stack_of_coins", "wait 0.2", "screen");
		string screen = LastScreen(run);
		Assert.Contains("label UpperLeftAligned \"A stack\"", screen);
		Assert.Contains("label MiddleAlignedWhite \"$0.99\"", screen);
		Assert.Contains("label MiddleAlignedWhite \"Rs.165\"", screen);
		Assert.Contains("[android] onBuyButtonClicked(stack_of_coins)", run.Output);
		Assert.Contains("label MiddleAlignedBlack \"0\" at (295, 30", screen);
		Assert.Null(run.Saved("COINS"));
	}

	// Each level costs its own price (nitro 500 to 6000, magnet and shocker 500 to 5000, charged before the
	// next is set), a shield 650 at any count; the last upgrade and the 99th shield unlock achievements
	// with the phone's ids; short of coins, a pop-up.
	[Fact]
	public void UpgradePricesByLevelShieldPriceAndShortCoins()
	{
		List<string> commands = new List<string> { "wait 12", "tap 400 755", "wait 8" };
		Taps(commands, "tap 375 457", 5);
		Taps(commands, "tap 375 617", 5);
		commands.Add("swipe up");
		commands.Add("wait 1");
		Taps(commands, "tap 375 634", 5);
		Taps(commands, "tap 385 287", 2);
		Play.Run run = Play.Example(new[] { "COINS\tint\t40150", "SHIELD_COUNT\tint\t98", "IS_FIRST_TIME\tint\t0" }, commands.ToArray());
		List<string> coins = new List<string>();
		foreach (Match m in Regex.Matches(run.Output, "label MiddleAlignedBlack \"(\\d+)\" at \\(295, 30"))
		{
			coins.Add(m.Groups[1].Value);
		}
		Assert.Equal(new[] { "39650", "38150", "35150", "30650", "24650", "24150", "23150", "21150", "17650", "12650",
			"12150", "11150", "9150", "5650", "650", "0", "0" }, coins);
		Assert.Equal("99", run.Saved("SHIELD_COUNT"));
		Assert.Equal("5", run.Saved("SHOCKER_LEVEL"));
		Assert.Contains("[android] unlockAchievement(CgkIjN_X3OAFEAIQBA)", run.Output);
		Assert.Contains("[android] unlockAchievement(" + AndroidInterface.InvincibleID + ")", run.Output);
		Assert.Contains("[android] showAlert(You do not have enough money to buy this item)", run.Output.Substring(run.Output.LastIndexOf("> tap")));
	}

	static void Taps(List<string> commands, string tap, int count)
	{
		for (int i = 0; i < count; i++)
		{
			commands.Add(tap);
			commands.Add("screen");
		}
	}

	// An upgrade is sold only for its own currency, and at its limit a buy takes nothing.
	[Fact]
	public void UpgradeSoldOnlyForItsCurrencyAndNotPastTheLimit()
	{
		Profile();
		PlayerDataFile.Coins = 100000;
		PlayerDataFile.Keys = 100000;
		StoreManager.BuyItem(StoreManager.ItemEnum.NITRO, StoreManager.Currency.KEY);
		Assert.Equal(100000, PlayerDataFile.Keys);
		Assert.Equal(100000, PlayerDataFile.Coins);
		Assert.Equal(0, PlayerDataFile.NitroLevel);
		for (int i = 0; i < 5; i++)
		{
			StoreManager.BuyItem(StoreManager.ItemEnum.NITRO, StoreManager.Currency.COIN);
		}
		int coins = PlayerDataFile.Coins;
		StoreManager.BuyItem(StoreManager.ItemEnum.NITRO, StoreManager.Currency.COIN);
		Assert.Equal(coins, PlayerDataFile.Coins);
		Assert.Equal(5, StoreManager.ItemsMap[StoreManager.ItemEnum.NITRO].State);
	}

	// A life costs coins or keys; short of either the phone shows a one-button alert that calls back
	// OnOkKeyNotEnough, and nothing is taken.
	[Fact]
	public void BuyLifeTakesTheChosenCurrencyOrAlertsWhenShort()
	{
		Profile();
		PlayerDataFile.Coins = 300;
		PlayerDataFile.Keys = 2;
		Assert.True(StoreManager.BuyLife(2, StoreManager.Currency.KEY));
		Assert.False(StoreManager.BuyLife(1, StoreManager.Currency.KEY));
		Assert.Equal(0, PlayerDataFile.Keys);
		Assert.Contains("showAlertDialogWithOneButton(_You do not have enough Keys._Ok_OnOkKeyNotEnough)", AndroidJavaObject.Calls);

		Assert.True(StoreManager.BuyLife(300, StoreManager.Currency.COIN));
		Assert.False(StoreManager.BuyLife(1, StoreManager.Currency.COIN));
		Assert.Equal(0, PlayerDataFile.Coins);
		Assert.Contains("showAlertDialogWithOneButton(_You do not have enough coins_Ok_OnOkKeyNotEnough)", AndroidJavaObject.Calls);
	}

	// A rider is bought at exactly his price; short of coins it fails with a pop-up; an owned rider is
	// chosen without charge.
	[Fact]
	public void BuyCharacterPricesShortCoinsAndOwnedRiders()
	{
		Play.Level();
		EngineHost.Step();
		PlayerDataFile.Coins = 15000;
		PlayerDataFile.IsJuliaBought = false;
		PlayerDataFile.IsEmmaBought = false;
		AndroidJavaObject.Calls.Clear();

		Assert.True(StoreManager.BuyCharacter(5));
		Assert.Equal(0, PlayerDataFile.Coins);
		Assert.True(PlayerDataFile.IsJuliaBought);
		Assert.Equal(5, PlayerDataFile.SelectedBiker);

		PlayerDataFile.Coins = 49999;
		Assert.False(StoreManager.BuyCharacter(6));
		Assert.False(PlayerDataFile.IsEmmaBought);
		Assert.Equal(49999, PlayerDataFile.Coins);
		Assert.Equal(5, PlayerDataFile.SelectedBiker);
		Assert.Contains("showAlert(You do not have enough money to buy this item)", AndroidJavaObject.Calls);

		Assert.True(StoreManager.BuyCharacter(7));
		EngineHost.Step();
		Assert.True(StoreManager.BuyCharacter(5));
		Assert.Equal(49999, PlayerDataFile.Coins);
		Assert.Equal(5, PlayerDataFile.SelectedBiker);
		Assert.NotNull(GameObject.Find("PaajiWithScooter/Julia"));
	}

	// Each sku credits its amount when billing calls back (the test calls them, as billing would), the
	// double-coins purchase is saved, and the store's texts default until the phone sends its own.
	[Fact]
	public void PurchaseCallbacksCreditEachSkusAmountAndTextsDefault()
	{
		Play.Level();
		EngineHost.Step();
		AndroidInterface bridge = GameObject.Find("AndroidInterface").GetComponent<AndroidInterface>();
		PlayerDataFile.Keys = 5;
		foreach (string sku in new[] { "stack_of_coins", "pile_of_coins", "bag_of_coins", "chest_of_coins", "vault_of_coins" })
		{
			bridge.CoinsPurchased(sku);
		}
		foreach (string sku in new[] { "bunch_of_keys", "heap_of_keys", "box_of_keys" })
		{
			bridge.KeysPurchased(sku);
		}
		Assert.Equal(210000, PlayerDataFile.Coins);
		Assert.Equal(5 + 37, PlayerDataFile.Keys);
		Assert.Equal(210000, PlayerSessionData.TOTAL_COINS);
		bridge.OnDoubleCoinsPurchased("double_coins");
		Assert.True(PlayerDataFile.IS_DOUBLE_COINS);

		InAppData.ReadInAppData();
		Assert.Equal("Rs.55", InAppData.STACK_OF_COINS_RATE);
		Assert.Equal("Rs.330", InAppData.VAULT_OF_COINS_RATE);
		Assert.Equal("20 keys", InAppData.BOX_OF_KEYS_DESC);
	}

	// A shield bought after a ride adds to the shields left, not to the count the store
	// read when it was first opened.
	[Fact]
	public void ShieldBoughtAfterARideAddsToTheShieldsLeft()
	{
		Play.Run run = Play.Example(new[] { "COINS\tint\t1000", "SHIELD_COUNT\tint\t10", "IS_FIRST_TIME\tint\t0" },
			"wait 12", "tap 400 755", "wait 8", "tap 82 750", "wait 2", "tap 240 400", "wait 10", "tap 240 400", "key Space",
			"wait 1", "key Escape", "wait 1", "tap 240 436", "wait 2", "tap 400 755", "wait 8", "tap 385 287");
		Assert.Equal("10", run.Saved("SHIELD_COUNT"));
		Assert.Equal("350", run.Saved("COINS"));
	}

	// Achievements reach the phone with AndroidInterface's ids: the whole gang bought, and
	// a score of millions at game over (the store's upgrade and shield ones: the prices test above).
	[Fact]
	public void AchievementsUseThePhonesIds()
	{
		Play.Level();
		EngineHost.Step();
		PlayerSessionData.IsTheEntireGangUnlocked = false;
		PlayerSessionData.IsMillionareUnlocked = false;
		PlayerSessionData.IsAmOnFireUnlocked = false;
		PlayerDataFile.IsBobBought = true;
		PlayerDataFile.IsBellaBought = true;
		PlayerDataFile.IsMarioBought = true;
		PlayerDataFile.IsJackBought = true;
		PlayerDataFile.Coins = 30000;
		Assert.True(StoreManager.BuyCharacter(4));
		Assert.Contains("unlockAchievement(" + AndroidInterface.TheEntireGangID + ")", AndroidJavaObject.Calls);

		PlayerSessionData.SESSION_SCORE = 5000000;
		GameEvents.TriggerEvent(GameEvents.eGameEvents.GameOver);
		PlayerSessionData.SESSION_SCORE = 0;
		Assert.Contains("unlockAchievement(" + AndroidInterface.MillionareID + ")", AndroidJavaObject.Calls);
		Assert.Contains("unlockAchievement(" + AndroidInterface.IamOnFireID + ")", AndroidJavaObject.Calls);
	}
}
