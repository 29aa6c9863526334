/*
 * Holds the shop's rules: a price-and-level record for each power-up item, character prices and
 * ownership flags, and purchase routines. These routines check the saved balance, charge it, save
 * the new level or flag, and unlock achievements. Power-up purchases also refresh PowerUp's
 * durations so that a new level takes effect. Balances and ownership live in PlayerDataFile and
 * are read and written directly; a purchase the player cannot afford leaves the balance untouched
 * and shows a popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class StoreManager
{
    /// <summary>
    /// One entry per ItemEnum value, built in the static constructor from the saved levels.
    /// </summary>
    public static Dictionary<ItemEnum, Item> ItemsMap;

    public enum ItemEnum
    {
        SHIELD,
        NITRO,
        MAGNET,
        SHOCKER,
    }

    public enum Currency
    {
        COIN,
        KEY,
    }

    /// <summary>
    /// Every ItemEnum value needs a case here. The entry is added before CostPrice is set because
    /// GetCostPrice reads the item's State back through ItemsMap.
    /// </summary>
    static StoreManager()
    {
        ItemsMap = new Dictionary<ItemEnum, Item>();
        // Enum.GetValues yields SHIELD, NITRO, MAGNET and SHOCKER in declaration order.
        Array values = Enum.GetValues(typeof(ItemEnum));
        foreach (ItemEnum item in values)
        {
            Item value = null;
            switch (item)
            {
                case ItemEnum.NITRO:
                    // The three upgradable items pass their saved level and 5; the shield passes
                    // its owned count and 0.
                    value = new Item(PlayerDataFile.NitroLevel, 5, false, Currency.COIN);
                    break;
                case ItemEnum.SHIELD:
                    value = new Item(PlayerDataFile.ShieldCount, 0, true, Currency.COIN);
                    break;
                case ItemEnum.SHOCKER:
                    value = new Item(PlayerDataFile.ShockerLevel, 5, false, Currency.COIN);
                    break;
                case ItemEnum.MAGNET:
                    value = new Item(PlayerDataFile.MagnetLevel, 5, false, Currency.COIN);
                    break;
            }
            ItemsMap.Add(item, value);
            value.CostPrice = GetCostPrice(item);
        }
    }

    /// <summary>
    /// Character ids 0 to 7 map to saved ownership flags; any other id counts as not bought.
    /// </summary>
    public static bool IsPlayerBought(int id)
    {
        switch (id)
        {
            case 0:
                return PlayerDataFile.IsBobBought;
            case 4:
                return PlayerDataFile.IsSidBought;
            case 5:
                return PlayerDataFile.IsJuliaBought;
            case 6:
                return PlayerDataFile.IsEmmaBought;
            case 7:
                return PlayerDataFile.IsBrandonBought;
            case 1:
                return PlayerDataFile.IsBellaBought;
            case 2:
                return PlayerDataFile.IsMarioBought;
            case 3:
                return PlayerDataFile.IsJackBought;
            default:
                return false;
        }
    }

    /// <summary>
    /// Ids 0 and 7 cost nothing, and an id outside 0-7 returns -1.
    /// </summary>
    public static int GetCharacterCostPrice(int id)
    {
        switch (id)
        {
            case 0:
                return 0;
            case 4:
                return 30000;
            case 5:
                return 15000;
            case 6:
                return 50000;
            case 7:
                return 0;
            case 1:
                return 30000;
            case 2:
                return 40000;
            case 3:
                return 50000;
            default:
                return -1;
        }
    }

    /// <summary>
    /// An owned character is only selected, with no charge, and the call still returns true;
    /// otherwise the price is taken from coins before the ownership flag is set.
    /// </summary>
    public static bool BuyCharacter(int id)
    {
        int coins = PlayerDataFile.Coins;
        if (IsPlayerBought(id))
        {
            SelectNewCharacter(id);
            return true;
        }
        int characterCostPrice = GetCharacterCostPrice(id);
        if (coins >= characterCostPrice)
        {
            PlayerDataFile.Coins -= characterCostPrice;
            switch (id)
            {
                case 0:
                    PlayerDataFile.IsBobBought = true; /// char buy
                    break;
                case 4:
                    PlayerDataFile.IsSidBought = true; /// char buy
                    break;
                case 5:
                    PlayerDataFile.IsJuliaBought = true; /// char buy
                    break;
                case 6:
                    PlayerDataFile.IsEmmaBought = true; /// char buy
                    break;
                case 7:
                    PlayerDataFile.IsBrandonBought = true; /// char buy
                    break;
                case 1:
                    PlayerDataFile.IsBellaBought = true; /// char buy
                    break;
                case 2:
                    PlayerDataFile.IsMarioBought = true; /// char buy
                    break;
                case 3:
                    PlayerDataFile.IsJackBought = true; /// char buy
                    break;
            }
            SelectNewCharacter(id);
            // The achievement check runs only after a paid purchase; IsEveryPlayerBought tests ids
            // 0 to 4.
            if (!PlayerSessionData.IsTheEntireGangUnlocked && IsEveryPlayerBought())
            {
                PlayerDataFile.IsTheEntireGangUnlocked = true;
                AndroidInterface.UnlockAchievement(AndroidInterface.TheEntireGangID);
            }

            return true;
        }
        // Not enough coins: nothing is charged and the call returns false.
        ShowNotEnoughCurrencyPopUp();
        return false;
    }

    private static bool IsEveryPlayerBought()
    {
        return IsPlayerBought(0) && IsPlayerBought(1) && IsPlayerBought(2) && IsPlayerBought(3) && IsPlayerBought(4);
    }

    /// <summary>
    /// Shared by both BuyCharacter paths: it switches the character, shows its selection effect and
    /// plays the select sound.
    /// </summary>
    private static void SelectNewCharacter(int id)
    {
        CharacterChanger.SelectNewCharacter(id);
        CharacterChanger.ActivateEffect(true);
        GamePlaySounds.play("playerselect");
    }

    /// <summary>
    /// The price depends on the item's current State. Magnet and shocker go 500, 1000, 2000, 3500,
    /// 5000 for States 0-4, and nitro goes 500, 1500, 3000, 4500, 6000. Any other State, such as
    /// the 5 that IsEverythingUpgraded looks for, leaves -1, and the shield is a flat 650.
    /// </summary>
    private static int GetCostPrice(ItemEnum item)
    {
        int price = -1;
        switch (item)
        {
            case ItemEnum.NITRO:
                switch (StoreManager.ItemsMap[item].State)
                {
                    case 0:
                        price = 500;
                        break;
                    case 1:
                        price = 1500;
                        break;
                    case 2:
                        price = 3000;
                        break;
                    case 3:
                        price = 4500;
                        break;
                    case 4:
                        price = 6000;
                        break;
                }
                break;
            case ItemEnum.SHIELD:
                price = 650;
                break;
            case ItemEnum.SHOCKER:
                switch (StoreManager.ItemsMap[item].State)
                {
                    case 0:
                        price = 500;
                        break;
                    case 1:
                        price = 1000;
                        break;
                    case 2:
                        price = 2000;
                        break;
                    case 3:
                        price = 3500;
                        break;
                    case 4:
                        price = 5000;
                        break;
                }
                break;
            case ItemEnum.MAGNET:
                switch (StoreManager.ItemsMap[item].State)
                {
                    case 0:
                        price = 500;
                        break;
                    case 1:
                        price = 1000;
                        break;
                    case 2:
                        price = 2000;
                        break;
                    case 3:
                        price = 3500;
                        break;
                    case 4:
                        price = 5000;
                        break;
                }
                break;
        }
        return price;
    }

    /// <summary>
    /// A currency that differs from the item's currency does nothing and shows no popup. Keys are
    /// read only when currency is KEY, though every item built here is priced in coins.
    /// </summary>
    public static void BuyItem(ItemEnum item, Currency currency)
    {
        if (StoreManager.ItemsMap[item].Currency == currency)
        {
            int balance = ((currency != Currency.COIN) ? PlayerDataFile.Keys : PlayerDataFile.Coins);
            if (balance >= StoreManager.ItemsMap[item].CostPrice)
            {
                // If Item.Buy returns false, nothing is saved or charged.
                if (StoreManager.ItemsMap[item].Buy())
                {
                    switch (item)
                    {
                        case ItemEnum.NITRO:
                            // The saved level is copied from the item's State after Buy, so the
                            // item decides what the new level is.
                            PlayerDataFile.NitroLevel = StoreManager.ItemsMap[item].State;
                            break;
                        case ItemEnum.MAGNET:
                            PlayerDataFile.MagnetLevel = StoreManager.ItemsMap[item].State;
                            break;
                        case ItemEnum.SHIELD:
                            PlayerDataFile.ShieldCount++;
                            // The achievement fires only when the count lands exactly on 99
                            // through this path.
                            if (!PlayerDataFile.IsInvincibleUnlocked && PlayerDataFile.ShieldCount == 99)
                            {
                                PlayerDataFile.IsInvincibleUnlocked = true;
                                AndroidInterface.UnlockAchievement(AndroidInterface.InvincibleID);
                            }

                            break;
                        case ItemEnum.SHOCKER:
                            PlayerDataFile.ShockerLevel = StoreManager.ItemsMap[item].State;
                            break;
                    }
                    // Recomputes every bar's step from the saved levels, so later activations and
                    // any bar already running use the new duration.
                    PowerUp.ResetSteps();

                    if (StoreManager.ItemsMap[item].Currency == Currency.COIN)
                    {
                        // CostPrice still holds the price checked above, so it has to be charged
                        // before GetCostPrice recalculates it from the new State.
                        PlayerDataFile.Coins -= StoreManager.ItemsMap[item].CostPrice;
                    }
                    else
                    {
                        PlayerDataFile.Keys -= StoreManager.ItemsMap[item].CostPrice;
                    }
                    StoreManager.ItemsMap[item].CostPrice = GetCostPrice(item);

                    if (!PlayerDataFile.IsSuperSignalBreakerUnlocked && IsEverythingUpgraded())
                    {
                        PlayerDataFile.IsSuperSignalBreakerUnlocked = true;
                        AndroidInterface.UnlockAchievement(AndroidInterface.SuperSignalBreakerID);
                    }
                }
            }
            else
            {
                ShowNotEnoughCurrencyPopUp();
            }
        }
    }

    private static bool IsEverythingUpgraded()
    {
        // Only the three upgradable items count; the shield has no level.
        return PlayerDataFile.MagnetLevel == 5 && PlayerDataFile.NitroLevel == 5 && PlayerDataFile.ShockerLevel == 5;
    }

    /// <summary>
    /// Charges cost in coins or keys and returns true, or shows an alert and returns false without
    /// charging; both alerts use the same OnOkKeyNotEnough callback.
    /// </summary>
    public static bool BuyLife(int cost, Currency currency)
    {
        if (currency == Currency.COIN)
        {
            if (PlayerDataFile.Coins >= cost)
            {
                PlayerDataFile.Coins -= cost;
                return true;
            }
            AndroidInterface.ShowAlertPopUpWithOneButton(string.Empty, "You do not have enough coins", "Ok", AndroidInterface.CallBacks.OnOkKeyNotEnough);
        }
        else
        {
            if (PlayerDataFile.Keys >= cost)
            {
                PlayerDataFile.Keys -= cost;
                return true;
            }
            AndroidInterface.ShowAlertPopUpWithOneButton(string.Empty, "You do not have enough Keys.", "Ok", AndroidInterface.CallBacks.OnOkKeyNotEnough);
        }
        return false;
    }

    /// <summary>
    /// Shows a fixed message, whatever item is passed.
    /// </summary>
    public static void ShowAlreadyBoughtPopUp(ItemEnum item)
    {
        AndroidInterface.ShowPopUp("You have already bought this item");
    }

    public static void ShowNotEnoughCurrencyPopUp()
    {
        AndroidInterface.ShowPopUp("You do not have enough money to buy this item");
    }

    public static void ShowSuccessfullBuyPopUp(ItemEnum item)
    {
        AndroidInterface.ShowPopUp("Your transaction was succesfull");
    }
}
