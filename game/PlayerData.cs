/*
 * Saves player progress in Unity PlayerPrefs and mirrors it in the static fields of
 * PlayerSessionData. Each PlayerDataEnum member's own name is its PlayerPrefs key, looked up
 * through KeyMap, which the static constructor fills before any other member of PlayerDataFile
 * runs. That constructor also grants first-run keys and shields, copies most stored values into
 * PlayerSessionData and marks two bikers bought. Most setters update the session field first, and
 * every write is followed by PlayerPrefs.Save, while every getter reads storage rather than the
 * session copy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class PlayerDataFile {
	
	/// <summary>
	/// Member names are the PlayerPrefs keys, so renaming a member makes its getter read the
	/// default and leaves the old saved value under the old name, while reordering or inserting
	/// members changes no keys.
	/// </summary>
	public enum PlayerDataEnum
	{
		NAME,
		SELECTED_BIKER,
		COINS,
		KEYS,
		MAGNET_LEVEL,
		SHOCKER_LEVEL,
		NITRO_LEVEL,
		SHIELD_COUNT,
		HIGH_SCORE,
		IS_SFX_OFF,
		IS_MUSIC_OFF,
		IS_DOUBLE_COINS,
		IS_BOB_BOUGHT,
		IS_FIRST_TIME,
		IS_FIRST_TIME_UPDATE,
		IS_BRANDON_BOUGHT,
		IS_JULIA_BOUGHT,
		IS_EMMA_BOUGHT,
		IS_SID_BOUGHT,
		IS_JACK_BOUGHT,
		IS_BELLA_BOUGHT,
		IS_MARIO_BOUGHT,
		IS_DOWNLOAD_BUTTON_PRESSED,
		LAST_KEY_VIDEO_TIME,
		LAST_FREEBIE_VIDEO_TIME,
		LAST_SESSION_TIME,
		IS_MillionareID,
		IS_SignalBreakerID,
		IS_RaceTo10XID,
		IS_SuperSignalBreakerID,
		IS_IamOnFireID,
		IS_TheEntireGangID,
		IS_InvincibleID,
		IS_AppRated,
		IS_FB_LIKED,
		TOTAL_FREEBIE_CLICKS,
		IS_AWARDED
	}
	
	/// <summary>
	/// Maps each enum member to the key string used in storage, and only the static constructor
	/// fills it.
	/// </summary>
	public static Dictionary<PlayerDataEnum, string> KeyMap;
	
	static PlayerDataFile()
	{
		KeyMap = new Dictionary<PlayerDataEnum, string>();
		
		// GetNames and GetValues both come back ordered by underlying value, so names[counter] is
		// the name of val: counter 0 pairs NAME with "NAME" and counter 2 pairs COINS with
		// "COINS".
		string[] names = PlayerDataEnum.GetNames(typeof(PlayerDataEnum));
		Array valArray = PlayerDataEnum.GetValues(typeof(PlayerDataEnum));
		
		int counter = 0;
		foreach(PlayerDataEnum val in valArray)
		{
			// If two members were given the same number, the value would repeat and Add would
			// throw ArgumentException, aborting the type's initialisation.
			KeyMap.Add(val, names[counter]);
			counter++;
		}	
		
		// Runs only while the stored first-time flag is missing or positive, so a fresh install
		// gets 5 keys and 10 shields once, and writing false stops it on later loads.
		if (IsFirstTime) {
			Keys = 5;
			ShieldCount = 10;
			IsFirstTime = false;
		}
		// Seeds the session copies from storage, and the setters keep them in step from then on.
		PlayerSessionData.NAME = Name;
		PlayerSessionData.TOTAL_COINS = Coins;
		PlayerSessionData.HIGH_SCORE = HighScore;
		PlayerSessionData.TOTAL_KEYS = Keys;
		PlayerSessionData.IS_DOUBLE_COINS = IS_DOUBLE_COINS;
		PlayerSessionData.MAGNET_LEVEL = MagnetLevel;
		PlayerSessionData.SHIELD_COUNT = ShieldCount;
		PlayerSessionData.NITRO_LEVEL = NitroLevel;
		PlayerSessionData.SHOCKER_LEVEL = ShockerLevel;
		PlayerSessionData.LAST_FREEBIE_VIDEO_TIME = LastFreebieVideoTime;
		PlayerSessionData.LAST_KEY_VIDEO_TIME = LastKeyVideoTime;
		
		// These two are written as bought on every load, whatever was stored before.
		IsBrandonBought = true;//For Brandon
		IsBobBought = true;
		PlayerSessionData.IS_BOB_BOUGHT = IsBobBought;
		PlayerSessionData.IS_BRANDON_BOUGHT = IsBrandonBought;
		PlayerSessionData.IS_JULIA_BOUGHT = IsJuliaBought;
		PlayerSessionData.IS_EMMA_BOUGHT = IsEmmaBought;
		PlayerSessionData.IS_SID_BOUGHT = IsSidBought;
		PlayerSessionData.IS_FB_LIKED = IsFBLiked;
		PlayerSessionData.IS_BELLA_BOUGHT = IsBellaBought;
		PlayerSessionData.IS_MARIO_BOUGHT = IsMarioBought;
		PlayerSessionData.IS_JACK_BOUGHT = IsJackBought;
	}

	public static string Name
	{
		get
		{
			// A missing key reads as "Default~Name".
			return PlayerPrefs.GetString(KeyMap[PlayerDataEnum.NAME] , "Default~Name");
		}
		set
		{
			PlayerSessionData.NAME = value;
			PlayerPrefs.SetString(KeyMap[PlayerDataEnum.NAME] , value);
			PlayerPrefs.Save();
		}
	}


	public static bool IsMillionareUnlocked
	{
		get
		{
			// Flags are stored as 1 or 0, any positive stored int reads true, and a missing key
			// reads 0 and so false, which holds for every bool property here except IsFirstTime.
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_MillionareID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsMillionareUnlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_MillionareID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_MillionareID], 0);
			}
			PlayerPrefs.Save();

		}

	}

	public static bool IsFBLiked
	{
		get
		{
			return (PlayerPrefs.GetInt (KeyMap [PlayerDataEnum.IS_FB_LIKED]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_FB_LIKED = value;
			if(value)
			{
				PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_FB_LIKED], 1);
			}
			else
			{
				PlayerPrefs.SetInt (KeyMap [PlayerDataEnum.IS_FB_LIKED], 0);
			}
			PlayerPrefs.Save();
			
		}
		
	}

	public static bool IsAppRated
	{
		get
		{
			// Writes storage only, since no PlayerSessionData field holds this flag.
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_AppRated]) > 0) ? true : false;
		}
		set
		{
			
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_AppRated], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_AppRated], 0);
			}
			PlayerPrefs.Save();

		}
		
	}

	public static bool IsSignalBreakerUnlocked
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_SignalBreakerID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsSignalBreakerUnlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SignalBreakerID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SignalBreakerID], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static bool IsRaceTo10XDUnlocked
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_RaceTo10XID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsRaceTo10Unlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_RaceTo10XID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_RaceTo10XID], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static bool IsSuperSignalBreakerUnlocked
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_SuperSignalBreakerID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsSuperSignalBreakerUnlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SuperSignalBreakerID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SuperSignalBreakerID], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static bool IsIamOnFireUnlocked
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_IamOnFireID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsAmOnFireUnlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_IamOnFireID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_IamOnFireID], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static bool IsTheEntireGangUnlocked
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_TheEntireGangID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsTheEntireGangUnlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_TheEntireGangID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_TheEntireGangID], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static bool IsInvincibleUnlocked
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_InvincibleID]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IsInvicibleUnlocked = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_InvincibleID], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_InvincibleID], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static int TotalFreebieClicks
	{
		get
		{
			// The explicit 0 matches what the other int getters get by default when the key is
			// missing.
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.TOTAL_FREEBIE_CLICKS], 0);
		}
		set
		{
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.TOTAL_FREEBIE_CLICKS], value);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Stored as a plain int with no range check here, and a missing key reads 0.
	/// </summary>
	public static int SelectedBiker
	{
		get
		{
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.SELECTED_BIKER]);
		}
		set
		{
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.SELECTED_BIKER], value);
			PlayerPrefs.Save();
		}
	}
	
	public static int HighScore
	{
		get
		{
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.HIGH_SCORE]);
		}
		// Both the session value and storage keep the higher score. Setting 50 over a saved 80
		// leaves 80 on disk and in the session.
		set
		{
			PlayerSessionData.HIGH_SCORE = Math.Max(value, HighScore);
			// Equal or lower values skip both the write and the Save call.
			if(value > PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.HIGH_SCORE]))
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.HIGH_SCORE], value);
				PlayerPrefs.Save();
			}
		}
	}
	
	//SAVE - LOAD - COINS
	public static int Coins
	{
		get
		{
			// A missing key reads 0, the balance before any coins are saved.
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.COINS]);
		}	
		set
		{
			// The value given becomes the new total, not an increment: going from 120 coins by 30
			// takes Coins = 150.
			PlayerSessionData.TOTAL_COINS = value;
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.COINS] , value);
			PlayerPrefs.Save();
		}
	}
	
	//SAVE - LOAD - KEYS
	public static int Keys
	{
		get
		{
			// A fresh install reads 5 here because the static constructor writes it on the first
			// run.
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.KEYS]);
		}	
		set
		{
			PlayerSessionData.TOTAL_KEYS = value;
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.KEYS] , value);
			PlayerPrefs.Save();
		}
	}
	
	//SAVE - LOAD - MAGNET LEVEL
	public static int MagnetLevel
	{
		get
		{
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.MAGNET_LEVEL]);
		}	
		set
		{
			PlayerSessionData.MAGNET_LEVEL = value;
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.MAGNET_LEVEL] , value);
			PlayerPrefs.Save();
		}
	}
	
	//SAVE - LOAD - SHOCKER LEVEL
	public static int ShockerLevel
	{
		get
		{
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.SHOCKER_LEVEL]);
		}	
		set
		{
			PlayerSessionData.SHOCKER_LEVEL = value;
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.SHOCKER_LEVEL] , value);
			PlayerPrefs.Save();
		}
	}
	
	//SAVE - LOAD - NITRO LEVEL
	public static int NitroLevel
	{
		get
		{
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.NITRO_LEVEL]);
		}	
		set
		{
			PlayerSessionData.NITRO_LEVEL = value;
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.NITRO_LEVEL] , value);
			PlayerPrefs.Save();
		}
	}
	
	//SAVE - LOAD - SHIELD LEVEL
	public static int ShieldCount
	{
		get
		{
			// A fresh install reads 10 here, written by the static constructor's first-run branch.
			return PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.SHIELD_COUNT]);
		}	
		set
		{
			PlayerSessionData.SHIELD_COUNT = value;
			PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.SHIELD_COUNT] , value);
			PlayerPrefs.Save();
		}
	}
	
	
	public static bool IsSFXOff
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_SFX_OFF]) > 0) ? true : false;
		}
		set
		{
			// Pushes the mute state to GamePlaySounds at once, before the flag is stored.
			GamePlaySounds.IsMute = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SFX_OFF], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SFX_OFF], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsBobBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_BOB_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_BOB_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BOB_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BOB_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsJuliaBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_JULIA_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_JULIA_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_JULIA_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_JULIA_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsBellaBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_BELLA_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_BELLA_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BELLA_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BELLA_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}
	public static bool IsMarioBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_MARIO_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_MARIO_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_MARIO_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_MARIO_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static bool IsJackBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_JACK_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_JACK_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_JACK_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_JACK_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsBrandonBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_BRANDON_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_BRANDON_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BRANDON_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_BRANDON_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsSidBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_SID_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_SID_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SID_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_SID_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsEmmaBought
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_EMMA_BOUGHT]) > 0) ? true : false;
		}
		set
		{
			PlayerSessionData.IS_EMMA_BOUGHT = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_EMMA_BOUGHT], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_EMMA_BOUGHT], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsMusicOff
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_MUSIC_OFF]) > 0) ? true : false;
		}
		set
		{
			// Pushes the mute state to GamePlayMusic at once, before the flag is stored.
			GamePlayMusic.IsMute = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_MUSIC_OFF], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_MUSIC_OFF], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsAwarded
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_AWARDED]) > 0) ? true : false;
		}
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_AWARDED], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_AWARDED], 0);
			}
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// This setter writes storage only, so PlayerSessionData.IS_DOUBLE_COINS keeps the value copied
	/// at startup.
	/// </summary>
	public static bool IS_DOUBLE_COINS
	{
		get
		{
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_DOUBLE_COINS]) > 0) ? true : false;
		}
		set
		{
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_DOUBLE_COINS], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_DOUBLE_COINS], 0);
			}
			PlayerPrefs.Save();
		}
	}

	public static bool IsFirstTime
	{
		get
		{
			// Defaults to 1, so with no stored key this reads true, which is what triggers the
			// first-run branch in the static constructor.
			return (PlayerPrefs.GetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME],1) > 0) ? true : false;
		}
		set
		{
			GamePlaySounds.IsMute = value;
			if(value)
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME], 1);
			}
			else
			{
				PlayerPrefs.SetInt(KeyMap[PlayerDataEnum.IS_FIRST_TIME], 0);
			}
			PlayerPrefs.Save();
		}
	}
	
	public static DateTime LastKeyVideoTime
	{
		get
		{
			// A missing key parses to DateTime.MinValue, and ParseExact with a null provider uses
			// the current culture and throws FormatException if the stored text does not fit the
			// pattern.
			return DateTime.ParseExact(PlayerPrefs.GetString(KeyMap[PlayerDataEnum.LAST_KEY_VIDEO_TIME], "0001-01-01-00-00-00"), "yyyy-MM-dd-HH-mm-ss", null);
		}
		set
		{
			PlayerSessionData.LAST_KEY_VIDEO_TIME = value;
			// The pattern keeps whole seconds, so fractions of a second are lost on the round trip
			// and the value read back can be slightly earlier than the one set, and its Kind comes
			// back Unspecified.
			PlayerPrefs.SetString(KeyMap[PlayerDataEnum.LAST_KEY_VIDEO_TIME], value.ToString("yyyy-MM-dd-HH-mm-ss"));
			PlayerPrefs.Save();
		}
	}
	
	public static DateTime LastFreebieVideoTime
	{
		get
		{
			// Same format, default and parsing rules as LastKeyVideoTime.
			return DateTime.ParseExact(PlayerPrefs.GetString(KeyMap[PlayerDataEnum.LAST_FREEBIE_VIDEO_TIME], "0001-01-01-00-00-00"), "yyyy-MM-dd-HH-mm-ss", null);
		}
		set
		{
			PlayerSessionData.LAST_FREEBIE_VIDEO_TIME = value;
			PlayerPrefs.SetString(KeyMap[PlayerDataEnum.LAST_FREEBIE_VIDEO_TIME], value.ToString("yyyy-MM-dd-HH-mm-ss"));
			PlayerPrefs.Save();
		}
	}
	
	
}


//=======This class is to save session data=====================


public class PlayerSessionData
{
	/// <summary>
	/// Per-run counters that Reset zeroes, while the fields below mirror PlayerDataFile values and
	/// are refreshed by its setters.
	/// </summary>
	public static int SESSION_COINS;
	public static int SESSION_KEYS_USED;
	public static int SESSION_SCORE;
	
	public static int TOTAL_COINS;
	public static int TOTAL_KEYS;
	/// <summary>
	/// Holds the larger of the stored score and any value passed to the HighScore setter.
	/// </summary>
	public static int HIGH_SCORE;
	
	public static bool IS_DOUBLE_COINS;
	public static bool IS_BOB_BOUGHT;
	public static bool IS_BRANDON_BOUGHT;
	public static bool IS_JULIA_BOUGHT;
	public static bool IS_EMMA_BOUGHT;
	public static bool IS_SID_BOUGHT;
	public static bool IS_BELLA_BOUGHT;
	public static bool IS_MARIO_BOUGHT;
	public static bool IS_JACK_BOUGHT;
	
	public static int MAGNET_LEVEL;
	public static int SHOCKER_LEVEL;
	public static int NITRO_LEVEL;
	
	public static int SHIELD_COUNT;
	
	/// <summary>
	/// Copied from storage at startup, so a time never saved holds DateTime.MinValue.
	/// </summary>
	public static DateTime LAST_KEY_VIDEO_TIME;
	public static DateTime LAST_FREEBIE_VIDEO_TIME;
	
	public static bool IsMillionareUnlocked;
	public static bool IsSignalBreakerUnlocked;
	public static bool IsRaceTo10Unlocked;
	public static bool IsSuperSignalBreakerUnlocked;
	public static bool IsAmOnFireUnlocked;
	public static bool IsTheEntireGangUnlocked;
	public static bool IsInvicibleUnlocked;
	public static bool IS_FB_LIKED;
	public static string NAME;

	public static bool IS_PACKAGE_PRESENT;

	/// <summary>
	/// Clears only the three per-run counters, while totals, levels, flags and times keep their
	/// values.
	/// </summary>
	public static void Reset()
	{
		SESSION_COINS = 0;
		SESSION_KEYS_USED = 0;
		SESSION_SCORE = 0;
	}

}
