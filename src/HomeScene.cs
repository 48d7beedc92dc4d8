/*
 * Drives the home menu: mode, player and arena selection, settings, unlock offers and ad or store
 * actions, all keyed to 1-based numbers persisted through GlobalValues. On start it spawns the
 * persistent Ads object once per run, guarded by the static isInited flag, then syncs the lock
 * overlays, which also rebuild the Random_Characters and Random_Arena lists of unlocked numbers.
 * Picking a locked item stores it in num_to_unlock, which the unlock Yes handlers then read, so
 * they depend on a prior Select_Player or LoadLevel call. Once both sides are chosen, Update
 * schedules ShowArena after two seconds, and choosing an arena schedules LoadLevel2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class HomeScene : MonoBehaviour {
    public GameObject prefab;
    AudioSource audio_source;
	public Text Difficulty_Text, Coins_Number;
	/// <summary>
	/// Parallel lists indexed by GlobalValues.difficulty_num, which Set_Difficulty_Level keeps in
	/// 0..3, so each needs at least four entries.
	/// </summary>
	public List<string> Difficulty_Text_List;
    public List<float> Difficulty_Values;
	/// <summary>
	/// Index i stands for character or arena number i + 1; Player_B_Locks is walked with the count
	/// of Player_A_Locks, so it must be at least as long.
	/// </summary>
	public List<GameObject> Player_A_Locks, Player_B_Locks, Arena_Locks;
	public GameObject noads, restore;
	public GameObject Home_Panel, Select_Player_Panel, Select_Arena_Panel, Setting_Panel,loading_panel, left_select_panel, right_select_panel, left_selected, right_selected, select_random_player_btn, Character_Unlock_panel, Arena_Unlock_Panel;
	/// <summary>
	/// Stops Update from scheduling ShowArena again on every frame of the two-second wait;
	/// ShowArena and GoBack clear it.
	/// </summary>
	bool is_arena_call;
	/// <summary>
	/// Static, so it survives scene reloads and the Ads prefab is instantiated a single time per
	/// run.
	/// </summary>
	public static bool isInited = false;
	public Color Locked_Color, Unlocked_Color;
	/// <summary>
	/// Number of the character or arena shown in an unlock panel; the value 2 selects the rate or
	/// like offer instead of a coin price.
	/// </summary>
	int num_to_unlock;

	void Start() {
		is_arena_call = false;
        if (MostUsedMethod.Instance.shouldShowRemoveAdsButton()) {
			noads.SetActive(true);
			restore.SetActive(true);
		} else {
			noads.SetActive(false);
			restore.SetActive(false);
		}
		if (!isInited) {
			isInited = true;
			GameObject ads = Instantiate(prefab);
			ads.name = "Ads";
			DontDestroyOnLoad(ads);
		}
		// Looks the object up by the name given above, so the two must match; its AudioSource
		// carries the menu volume.
		audio_source = GameObject.Find("Ads").GetComponent<AudioSource>();
		audio_source.volume = GlobalValues.SoundVolume;
        // Refreshing locks here also fills the random-pick lists before any selection is made.
        Check_Player_Locks();
		Check_Arena_Locks();
	}

	/// <summary>
	/// Rebuilds Random_Arena from scratch and hides the overlay of each arena whose status is 1;
	/// with statuses 1,0,1 the list becomes [1,3] and only the second lock shows.
	/// </summary>
	public void Check_Arena_Locks() {
		GlobalValues.Random_Arena.Clear();
		for (int i = 0; i < Arena_Locks.Count; i++) {
			if (GlobalValues.Get_Arena_Lock_Status(i + 1) == 1) {
				Arena_Locks[i].SetActive(false);
				GlobalValues.Random_Arena.Add(i + 1);
			} else {
				Arena_Locks[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Same pattern for characters across both sides' grids, also tinting the Image on the first
	/// child of each lock's parent with Unlocked_Color or Locked_Color.
	/// </summary>
	public void Check_Player_Locks() {
		GlobalValues.Random_Characters.Clear();
		for (int i = 0; i < Player_A_Locks.Count; i++) {
			if (GlobalValues.Get_Character_Lock_Status(i + 1) == 1) {
				Player_A_Locks[i].SetActive(false);
				Player_B_Locks[i].SetActive(false);
				Player_A_Locks[i].transform.parent.transform.GetChild(0).GetComponent<Image>().color = Unlocked_Color;
				Player_B_Locks[i].transform.parent.transform.GetChild(0).GetComponent<Image>().color = Unlocked_Color;
				GlobalValues.Random_Characters.Add(i + 1);
			} else {
				Player_A_Locks[i].SetActive(true);
				Player_B_Locks[i].SetActive(true);
				Player_A_Locks[i].transform.parent.transform.GetChild(0).GetComponent<Image>().color = Locked_Color;
				Player_B_Locks[i].transform.parent.transform.GetChild(0).GetComponent<Image>().color = Locked_Color;
			}
		}
	}

	/// <summary>
	/// Character 2 is unlocked only through RateUs; any other costs 1000 coins, so 1200 coins
	/// leaves 200, and the locks are refreshed so the grid and random list update.
	/// </summary>
	public void player_Unlock_Yes() {
		if (num_to_unlock == 2) {
			RateUs();
			Character_Unlock_panel.SetActive(false);
		} else if (GlobalValues.Coins >= 1000) {
			GlobalValues.Coins -= 1000;
			GameAnalytics.NewDesignEvent("Character " + num_to_unlock + " Unlocked.");
			GlobalValues.Set_Character_Lock_Status(num_to_unlock, 1);
			Toast.current.Show("Character has been unlocked.", 1.5f);
			Character_Unlock_panel.SetActive(false);
			Check_Player_Locks();
		} else {
			Toast.current.Show("Not enough coins.", 1.5f);
		}
	}

	/// <summary>
	/// Arena counterpart: arena 2 goes through LikeUs, any other costs 1500 coins.
	/// </summary>
	public void arena_unlock_Yes() {
		if (num_to_unlock == 2) {
			LikeUs();
			Arena_Unlock_Panel.SetActive(false);
		} else if (GlobalValues.Coins >= 1500) {
			GlobalValues.Coins -= 1500;
			GameAnalytics.NewDesignEvent("Arena " + num_to_unlock + " Unlocked.");
			GlobalValues.Set_Arena_Lock_Status(num_to_unlock, 1);
			Toast.current.Show("Arena has been unlocked.", 1.5f);
			Check_Arena_Locks();
			Arena_Unlock_Panel.SetActive(false);
		} else {
			Toast.current.Show("Not enough coins.", 1.5f);
		}
	}

	public void Unlock_No(GameObject go) {
		go.SetActive(false);
	}

	void Update() {
		// Refreshed every frame, so coin changes from any handler show without a separate UI call.
		Coins_Number.text = GlobalValues.Coins.ToString();
		// Both selected markers active means both sides are chosen.
		if (left_selected.activeInHierarchy && right_selected.activeInHierarchy && is_arena_call == false) {
			select_random_player_btn.SetActive(false);
			is_arena_call = true;
			Invoke("ShowArena", 2);
		}


        // Escape is also the Android back key; each press steps back one panel.
        if (Input.GetKeyDown(KeyCode.Escape))
            GoBack();
    }

	/// <summary>
	/// Moves to arena selection and resets the player widgets so a later return shows nothing
	/// picked; clearing is_arena_call re-arms Update.
	/// </summary>
	void ShowArena() {
		Select_Player_Panel.SetActive(false);
		Select_Arena_Panel.SetActive(true);
        left_selected.SetActive(false);
        right_selected.SetActive(false);
        left_select_panel.SetActive(true);
        right_select_panel.SetActive(true);
        select_random_player_btn.SetActive(true);
        is_arena_call = false;
    }

    /// <summary>
    /// Marks the arena as random instead of setting Arena_Num, then shows the loading panel for 1.5
    /// seconds before loading.
    /// </summary>
    public void select_random_arena() {
        GameAnalytics.NewDesignEvent("Random Arena Selected.");
        GlobalValues.Is_Arena_random = true;
        Select_Arena_Panel.SetActive(false);
        loading_panel.SetActive(true);
        Invoke ("LoadLevel2", 1.5f);
    }

    /// <summary>
    /// The arena number is 1-based. Locked arenas open the unlock panel, where child 1 holds the
    /// "like us" offer for arena 2 and child 0 holds the coin offer.
    /// </summary>
    public void LoadLevel(int arena) {
		// Status 0 means locked: open the unlock panel and show the offer child that fits this
		// arena instead of loading.
		if (GlobalValues.Get_Arena_Lock_Status(arena) == 0) {
			Arena_Unlock_Panel.SetActive(true);
			num_to_unlock = arena;
			if (num_to_unlock == 2) {
				Arena_Unlock_Panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
				Arena_Unlock_Panel.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
			} else {
				Arena_Unlock_Panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
				Arena_Unlock_Panel.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
			}
		} else {
            // Unlocked: record the arena, then delay LoadLevel2 so the loading panel shows for 1.5
            // seconds first.
            GameAnalytics.NewDesignEvent("Arena " + arena + " Selected.");
            GlobalValues.Is_Arena_random = false;
			GlobalValues.Arena_Num = arena;
            Select_Arena_Panel.SetActive(false);
			loading_panel.SetActive(true);
            Invoke ("LoadLevel2", 1.5f);
        }
    }

	/// <summary>
	/// Loads build index 2 when single player was chosen in SelectMode and 3 otherwise; the load is
	/// asynchronous.
	/// </summary>
	void LoadLevel2 () 
	{
		if (GlobalValues.Is_Single_Player) {
            SceneManager.LoadSceneAsync(2);
        }  else if (!GlobalValues.Is_Single_Player)
        {
            SceneManager.LoadSceneAsync(3);
        }
	}

	/// <summary>
	/// Always opens the rating link, but grants character 2 only on the first call, tracked by the
	/// persisted Rate flag; the toast shows only while player selection is on screen.
	/// </summary>
	public void RateUs() {
		GameAnalytics.NewDesignEvent("Rate US");
		Application.OpenURL(MostUsedMethod.Instance.getRateUsLink());
		if (GlobalValues.Get_RateLikeShare("Rate") == 0) {
			GlobalValues.Set_RateLikeShare("Rate", 1);
			GlobalValues.Set_Character_Lock_Status(2, 1);
			Check_Player_Locks();
			if (Home_Panel.activeInHierarchy == false && Select_Player_Panel.activeInHierarchy == true) {
				Toast.current.Show("You have unlocked the character successfully.", 1.5f);
			}
		}
	}

	/// <summary>
	/// Always opens the like link, but grants arena 2 only once, tracked by the persisted Like
	/// flag; the toast shows only while arena selection is on screen.
	/// </summary>
	public void LikeUs() {
		GameAnalytics.NewDesignEvent("Like US");
		Application.OpenURL(MostUsedMethod.Instance.getlikeUsLink());
		if (GlobalValues.Get_RateLikeShare("Like") == 0) {
			GlobalValues.Set_RateLikeShare("Like", 1);
			GlobalValues.Set_Arena_Lock_Status(2, 1);
			Check_Arena_Locks();
			if (Home_Panel.activeInHierarchy == false && Select_Arena_Panel.activeInHierarchy == true) {
				Toast.current.Show("You have unlocked the arena successfully.", 1.5f);
			}
		}
	}

	/// <summary>
	/// Shares with the default url and message, capturing a screenshot only if none was taken this
	/// run; the 30 coins are paid once ever, via the Share flag, with the toast half a second
	/// later.
	/// </summary>
	public void ShareUs() {
		GameAnalytics.NewDesignEvent("Share US");
		MostUsedMethod.Instance.shareMethod(string.Empty, string.Empty, !MostUsedMethod.isTakenAlready);
	    if (GlobalValues.Get_RateLikeShare("Share") == 0)
	    {
	        GlobalValues.Set_RateLikeShare("Share", 1);
	        GlobalValues.Coins += 30;
	        Invoke("show_award_toast", 0.5f);
	    }
	}

	void show_award_toast() {
		Toast.current.Show("You have been awarded with 30 Coins.", 1.5f);
	}

    public void Setting () 
	{
		Home_Panel.SetActive (false);
		Setting_Panel.SetActive (true);
	}


    /// <summary>
    /// Steps back in priority order: nothing while loading, settings to home, arena to player
    /// selection, player selection to home, and quit from home.
    /// </summary>
    public void GoBack () 
	{
		if (loading_panel.activeInHierarchy == true) {
			return;
		}
		if (Setting_Panel.activeInHierarchy == true) {
			// Reports the difficulty label last shown before leaving settings.
			GameAnalytics.NewDesignEvent("Difficulty level is " + Difficulty_Text.text);
			Setting_Panel.SetActive (false);
			Home_Panel.SetActive (true);
		} else if (Select_Arena_Panel.activeInHierarchy == true) {
			Select_Arena_Panel.SetActive (false);
			Select_Player_Panel.SetActive (true);
		} else if (Select_Player_Panel.activeInHierarchy == true) {
			// CancelInvoke drops every pending Invoke on this component, including the ShowArena
			// queued by Update.
			CancelInvoke();
			is_arena_call = false;
			left_selected.SetActive(false);
            right_selected.SetActive(false);
			right_select_panel.SetActive(true);
            left_select_panel.SetActive(true);
            Select_Player_Panel.SetActive (false);
            select_random_player_btn.SetActive(true);
			Home_Panel.SetActive (true);
		} else {
			Application.Quit ();
		}
	}
	public void ShowRewardedForCoins()
	{
		// The 50 coins are granted 0.8 seconds later, and only when ShowRewardedVideoAd returns
		// true.
		if (Ads_Script.current.ShowRewardedVideoAd ()) {
			Invoke("reward_coins", 0.8f);
		}
	}
	void reward_coins()
	{
		GameAnalytics.NewDesignEvent("Coins Awarded on the basis of Video Ads.");
		Toast.current.Show("50 coins have been awarded to you.", 1.5f);
		GlobalValues.Coins += 50;
	}
	public void  OnSliderValueChange (Slider slider) 
	{
		// The chained assignment sets the saved volume and the live AudioSource to the same slider
		// value.
		audio_source.volume = GlobalValues.SoundVolume = slider.value;
	}

	public void SelectMode (bool single)
	{
		// LoadLevel2 later reads Is_Single_Player to choose the scene.
		GameAnalytics.NewDesignEvent(single == true? "Single Mode" : "Double Mode");
		GlobalValues.Is_Single_Player = single;
		Home_Panel.SetActive (false);
		Select_Player_Panel.SetActive(true);
	}

	/// <summary>
	/// side must be exactly "left" or "right"; any other value only clears the random flag. A
	/// locked character opens the unlock panel with the same offer switch as LoadLevel, otherwise
	/// that side is marked chosen, which Update watches.
	/// </summary>
	public void Select_Player(string side) {
		if (side == "left") {
			if (GlobalValues.Get_Character_Lock_Status(GlobalValues.LeftPlayer) == 0) {
				Character_Unlock_panel.SetActive(true);
				num_to_unlock = GlobalValues.LeftPlayer;
				if (num_to_unlock == 2) {
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
				} else {
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
				}
			} else {
				left_select_panel.SetActive(false);
				left_selected.SetActive(true);
			}
		} else if (side == "right") {
			if (GlobalValues.Get_Character_Lock_Status(GlobalValues.RightPlayer) == 0) {
				Character_Unlock_panel.SetActive(true);
				num_to_unlock = GlobalValues.RightPlayer;
				if (num_to_unlock == 2) {
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
				} else {
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
					Character_Unlock_panel.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
				}
			} else {
				right_select_panel.SetActive(false);
				right_selected.SetActive(true);
			}
		}
		// A manual pick clears random mode even when it only opened the unlock panel.
		GlobalValues.Is_Player_random = false;
	}

	public void select_random_player() {
		// Works only before either side is picked; it marks both sides chosen so Update moves on
		// to arenas, leaving the actual choice to Is_Player_random.
		if (left_selected.activeInHierarchy == false && right_selected.activeInHierarchy == false) {
            GameAnalytics.NewDesignEvent("Select Random Players");
            GlobalValues.Is_Player_random = true;
			right_select_panel.SetActive(false);
			right_selected.SetActive(true);
			left_select_panel.SetActive(false);
			left_selected.SetActive(true);
		}
	}

	/// <summary>
	/// Cycles difficulty_num through 0..3 with wraparound: +1 from 3 gives 0, -1 from 0 gives 3;
	/// any other step only reapplies the current level from the parallel lists.
	/// </summary>
	public void Set_Difficulty_Level(int step) {
		if (step == 1) {
			if (GlobalValues.difficulty_num == 3) {
				GlobalValues.difficulty_num = 0;
			} else {
				GlobalValues.difficulty_num++;
			}
		} else if (step == -1) {
			if (GlobalValues.difficulty_num == 0) {
				GlobalValues.difficulty_num = 3;
			} else {
				GlobalValues.difficulty_num--;
			}
		}
		GlobalValues.difficulty = Difficulty_Values [GlobalValues.difficulty_num];
		Difficulty_Text.text = Difficulty_Text_List  [GlobalValues.difficulty_num];
	}

    //Ads

    public void RemoveAds()
    {
        // The purchase of the remove-ads product is handed to CoinsManager.
        CoinsManager.This.PurchaseProdect(CoinsManager.removeAdsID);
    }

    public void RestorePurchases()
    {
        // Restoring earlier purchases is handed to CoinsManager as well.
        CoinsManager.This.RestoreInappPurchases();
    }
}
