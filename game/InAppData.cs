/*
 * Holds the in-app catalog as static data: SKU strings, the amount each coin or key SKU grants,
 * and display price and description strings for each product. The static constructor builds
 * InAppDataMap and loads the strings once. ReadInAppData reloads them from PlayerPrefs keys of the
 * form "<sku>_RATE" and "<sku>_DESC", using built-in defaults when a key was never stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppData
{
    public static string STACK_OF_COINS_RATE;
    public static string PILE_OF_COINS_RATE;
    public static string BAG_OF_COINS_RATE;
    public static string CHEST_OF_COINS_RATE;
    public static string VAULT_OF_COINS_RATE;
    public static string BUNCH_OF_KEYS_RATE;
    public static string HEAP_OF_KEYS_RATE;
    public static string BOX_OF_KEYS_RATE;
    public static string DOUBLE_COINS_RATE;
	
	public static string STACK_OF_COINS_DESC;
	public static string PILE_OF_COINS_DESC;
	public static string BAG_OF_COINS_DESC;
	public static string CHEST_OF_COINS_DESC;
	public static string VAULT_OF_COINS_DESC;
	public static string BUNCH_OF_KEYS_DESC;
	public static string HEAP_OF_KEYS_DESC;
	public static string BOX_OF_KEYS_DESC;
	public static string DOUBLE_COINS_DESC;

    public static string SKU_STACK_OF_COINS = "stack_of_coins";
    public static string SKU_PILE_OF_COINS = "pile_of_coins";
    public static string SKU_BAG_OF_COINS = "bag_of_coins";
    public static string SKU_CHEST_OF_COINS = "chest_of_coins";
    public static string SKU_VAULT_OF_COINS = "vault_of_coins";
    public static string SKU_BUNCH_OF_KEYS = "bunch_of_keys";
    public static string SKU_HEAP_OF_KEYS = "heap_of_keys";
    public static string SKU_BOX_OF_KEYS = "box_of_keys";
    public static string SKU_DOUBLE_COINS = "double_coins";
    

    /// <summary>
    /// Maps SKU to the amount granted; double_coins has no entry, and its purchase sets
    /// PlayerDataFile.IS_DOUBLE_COINS instead.
    /// </summary>
    public static Dictionary<string, int> InAppDataMap = null;

    /// <summary>
    /// Runs before the first use of any static member, so the map and strings are ready without an
    /// explicit init call.
    /// </summary>
    static InAppData()
    {
        InAppDataMap = new Dictionary<string, int>();
        InAppDataMap.Clear();
        // Coin SKUs grant 5000 to 100000 coins, key SKUs 5 to 20 keys.
        InAppDataMap.Add(SKU_STACK_OF_COINS, 5000);
        InAppDataMap.Add(SKU_PILE_OF_COINS, 20000);
        InAppDataMap.Add(SKU_BAG_OF_COINS, 35000);
        InAppDataMap.Add(SKU_CHEST_OF_COINS, 50000);
        InAppDataMap.Add(SKU_VAULT_OF_COINS, 100000);
        InAppDataMap.Add(SKU_BUNCH_OF_KEYS, 5);
        InAppDataMap.Add(SKU_HEAP_OF_KEYS, 12);
        InAppDataMap.Add(SKU_BOX_OF_KEYS, 20);
        ReadInAppData();
    }

   /// <summary>
   /// Rerun by AndroidInterface after each stored price or description update; each field keeps its
   /// default until a matching key exists.
   /// </summary>
   public static void ReadInAppData()
    {
        STACK_OF_COINS_RATE = PlayerPrefs.GetString(SKU_STACK_OF_COINS + "_RATE", "Rs.55");
        PILE_OF_COINS_RATE = PlayerPrefs.GetString(SKU_PILE_OF_COINS + "_RATE", "Rs.165");
        BAG_OF_COINS_RATE = PlayerPrefs.GetString(SKU_BAG_OF_COINS + "_RATE", "Rs.220");
        CHEST_OF_COINS_RATE = PlayerPrefs.GetString(SKU_CHEST_OF_COINS + "_RATE", "Rs.275");
        VAULT_OF_COINS_RATE = PlayerPrefs.GetString(SKU_VAULT_OF_COINS + "_RATE", "Rs.330");
        BUNCH_OF_KEYS_RATE = PlayerPrefs.GetString(SKU_BUNCH_OF_KEYS + "_RATE", "Rs.55");
        HEAP_OF_KEYS_RATE = PlayerPrefs.GetString(SKU_HEAP_OF_KEYS + "_RATE", "RS.110");
        BOX_OF_KEYS_RATE = PlayerPrefs.GetString(SKU_BOX_OF_KEYS + "_RATE", "Rs.220");
        DOUBLE_COINS_RATE = PlayerPrefs.GetString(SKU_DOUBLE_COINS + "_RATE", "Rs.0");
		
		// Default descriptions follow the amounts in InAppDataMap, e.g. "5000 coins" for
		// stack_of_coins.
		STACK_OF_COINS_DESC = PlayerPrefs.GetString(SKU_STACK_OF_COINS + "_DESC", "5000 coins");
        PILE_OF_COINS_DESC = PlayerPrefs.GetString(SKU_PILE_OF_COINS + "_DESC", "20,000 coins");
        BAG_OF_COINS_DESC = PlayerPrefs.GetString(SKU_BAG_OF_COINS + "_DESC", "35,000 coins");
        CHEST_OF_COINS_DESC = PlayerPrefs.GetString(SKU_CHEST_OF_COINS + "_DESC", "50,000 coins");
        VAULT_OF_COINS_DESC = PlayerPrefs.GetString(SKU_VAULT_OF_COINS + "_DESC", "100,000 coins");
        BUNCH_OF_KEYS_DESC = PlayerPrefs.GetString(SKU_BUNCH_OF_KEYS + "_DESC", "5 keys");
        HEAP_OF_KEYS_DESC = PlayerPrefs.GetString(SKU_HEAP_OF_KEYS + "_DESC", "12 keys");
        BOX_OF_KEYS_DESC = PlayerPrefs.GetString(SKU_BOX_OF_KEYS + "_DESC", "20 keys");
        DOUBLE_COINS_DESC = PlayerPrefs.GetString(SKU_DOUBLE_COINS + "_DESC", "0");
    }

}
