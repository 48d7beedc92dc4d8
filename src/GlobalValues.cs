using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values shared by the menu and the match. Coins, volume, unlocks and the rate/like/share rewards are
/// kept in PlayerPrefs; the rest lives for the session only.
/// </summary>
public static class GlobalValues {

	public static bool Is_Single_Player;
	// Character and arena numbers are 1-based.
	public static int LeftPlayer = 1;
	public static int RightPlayer = 1;
	public static int Arena_Num = 1;
	public static bool Is_Arena_random;
	public static bool Is_Player_random;
	// Pools of unlocked numbers, refilled by the menu.
	public static List<int> Random_Arena = new List<int>();
	public static List<int> Random_Characters = new List<int>();
	public static int difficulty_num = 0;
	public static float difficulty = 0.1f;
	public static bool isAmazon = false;
	public static bool isAdsOn = true;

	public static int Coins {
		get { return PlayerPrefs.GetInt("Coins", 0); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	public static float SoundVolume {
		get { return PlayerPrefs.GetFloat("SoundVolume", 1f); }
		set { PlayerPrefs.SetFloat("SoundVolume", value); }
	}

	// 1 is unlocked and 0 locked; number 1 is unlocked from the start.
	public static int Get_Character_Lock_Status(int n) {
		return PlayerPrefs.GetInt("Character" + n, n == 1 ? 1 : 0);
	}

	public static void Set_Character_Lock_Status(int n, int status) {
		PlayerPrefs.SetInt("Character" + n, status);
	}

	public static int Get_Arena_Lock_Status(int n) {
		return PlayerPrefs.GetInt("Arena" + n, n == 1 ? 1 : 0);
	}

	public static void Set_Arena_Lock_Status(int n, int status) {
		PlayerPrefs.SetInt("Arena" + n, status);
	}

	// 0 until the player has rated, liked or shared.
	public static int Get_RateLikeShare(string name) {
		return PlayerPrefs.GetInt(name, 0);
	}

	public static void Set_RateLikeShare(string name, int status) {
		PlayerPrefs.SetInt(name, status);
	}
}
