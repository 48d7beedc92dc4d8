/*
 * Drives the menu scenes through the shared test engine and checks what the player would see: the
 * splash text, the home panels, unlocks paid in coins or earned by rating, liking and sharing,
 * rewarded ads, difficulty and volume, toasts, store links, sharing, sound, and the menu camera.
 * Every test starts from the state `GameTest` provides, sets `GlobalValues` or `PlayerPrefs`
 * before loading a scene when the scene reads them at start, and then advances time with
 * `Engine.Run` or `Engine.Frame`. Timed checks come in pairs, one just before and one just after a
 * deadline, so each pair pins the moment something happens.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Uses activeInHierarchy rather than activeSelf, so a panel whose parent is hidden counts as
	/// hidden.
	/// </summary>
	static bool Active(GameObject go) { return go.activeInHierarchy; }

	[Fact]
	public void SplashStepsTheLoadingTextAndLoadsHomeAfterTwoSeconds()
	{
		// The loading text cycles through three states, one every 0.2 s, and wraps back to a
		// single dot at 0.6 s.
		Load(0);
		var text = Find<Text>("LoadingText");
		Engine.Run(0.2f);
		Assert.Equal("Loading. .", text.text);
		Engine.Run(0.2f);
		Assert.Equal("Loading. . .", text.text);
		Engine.Run(0.2f);
		Assert.Equal("Loading.", text.text);
		// At 1.9 s the loaded level still reads PreHome, and at 2.1 s it reads Home, which places
		// the switch at two seconds.
		Engine.Run(1.3f);
		Assert.Equal("PreHome", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Home", Application.loadedLevelName);
	}

	[Fact]
	public void HomeStartSpawnsAdsOnceAndShowsLocksVolumeAndCoins()
	{
		// Both values must be set before Home() runs, because the home screen reads them at start.
		GlobalValues.SoundVolume = 0.4f;
		GlobalValues.Set_Arena_Lock_Status(3, 1);
		var home = Home();
		Assert.Equal(0.4f, GameObject.Find("Ads").GetComponent<AudioSource>().volume);
		Assert.False(home.noads.activeSelf);
		Assert.False(home.Player_A_Locks[0].activeSelf);
		Assert.True(home.Player_B_Locks[1].activeSelf);
		// Each lock has a coloured Image as the first child of its parent, and that Image shows
		// whether the slot is locked.
		Assert.Equal(home.Locked_Color, home.Player_A_Locks[1].transform.parent.GetChild(0).GetComponent<Image>().color);
		Assert.Equal(home.Unlocked_Color, home.Player_B_Locks[0].transform.parent.GetChild(0).GetComponent<Image>().color);
		// The random pools hold only unlocked entries: arena 1 plus the newly unlocked 3, and
		// character 1 alone.
		Assert.Equal(new[] { 1, 3 }, GlobalValues.Random_Arena);
		Assert.Equal(new[] { 1 }, GlobalValues.Random_Characters);
		GlobalValues.Coins = 70;
		// The coin label changes only on the next frame after Coins changes.
		Engine.Frame();
		Assert.Equal("70", home.Coins_Number.text);

		// Loading the home scene a second time must not add a second Ads_Script.
		Load(1);
		Assert.Single(Object.FindObjectsOfType(typeof(Ads_Script)));
	}

	[Fact]
	public void RemoveAdsAndRestoreShowOnlyForAmazonWithAdsOn()
	{
		GlobalValues.isAmazon = true;
		// The remove-ads button appears only when isAmazon is set, and the restore button is
		// hidden once ads are off.
		Assert.True(Home().noads.activeSelf);
		GlobalValues.isAdsOn = false;
		Assert.False(Home().restore.activeSelf);
	}

	[Fact]
	public void BackStepsFromSettingsArenaAndPlayersThenQuits()
	{
		var home = Home();
		home.Setting();
		Assert.True(Active(home.Setting_Panel));
		// Escape acts like the back button and closes the settings panel.
		Key(KeyCode.Escape);
		Assert.False(Active(home.Setting_Panel));
		Assert.True(Active(home.Home_Panel));

		home.SelectMode(false);
		home.Select_Player("left");
		home.Select_Player("right");
		// The arena panel opens about two seconds after the second fighter is picked.
		Engine.Run(2.1f);
		Assert.True(Active(home.Select_Arena_Panel));
		home.GoBack();
		Assert.True(Active(home.Select_Player_Panel));

		home.Select_Player("left");
		home.Select_Player("right");
		Engine.Frame();
		// Going back one frame after the picks cancels the arena panel that is still pending, so
		// it stays hidden after 2.5 s.
		home.GoBack();
		Engine.Run(2.5f);
		Assert.False(Active(home.Select_Arena_Panel));
		Assert.True(Active(home.Home_Panel));
		Assert.False(Application.isQuitting);
		// A back press on the home panel quits the application.
		home.GoBack();
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void PickingBothFightersAndAnArenaLoadsTheSinglePlayerMatch()
	{
		var home = Home();
		home.SelectMode(true);
		home.Select_Player("left");
		home.Select_Player("right");
		// The arena panel is still hidden at 1.9 s and is shown by 2.1 s.
		Engine.Run(1.9f);
		Assert.False(Active(home.Select_Arena_Panel));
		Engine.Run(0.2f);
		Assert.True(Active(home.Select_Arena_Panel));
		home.LoadLevel(1);
		Assert.True(Active(home.loading_panel));
		Engine.Run(1.5f);
		// Single-player mode (SelectMode(true)) loads level 2, and the chosen arena number is
		// stored for that match.
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, GlobalValues.Arena_Num);
	}

	[Fact]
	public void RandomPicksSetTheFlagsAndLoadTheTwoPlayerMatchFromThePools()
	{
		// With these settings the character pool is {1, 3} and arena 4 is unlocked, while arena 1
		// is locked.
		GlobalValues.Set_Character_Lock_Status(3, 1);
		GlobalValues.Set_Arena_Lock_Status(1, 0);
		GlobalValues.Set_Arena_Lock_Status(4, 1);
		var home = Home();
		home.SelectMode(false);
		home.select_random_player();
		Assert.True(GlobalValues.Is_Player_random);
		Engine.Run(2.1f);
		home.select_random_arena();
		Assert.True(GlobalValues.Is_Arena_random);
		Engine.Run(1.6f);
		// Two-player mode loads level 3, and the randomly chosen arena is the one that gets
		// instantiated.
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(4, GlobalValues.Arena_Num);
		Assert.Contains(GlobalValues.LeftPlayer, new[] { 1, 3 });
		Assert.NotNull(GameObject.Find("Arena4"));
	}

	[Fact]
	public void CoinsUnlockACharacterAndTheUnlockOutlivesARestart()
	{
		GlobalValues.Coins = 1200;
		GlobalValues.LeftPlayer = 3;
		var home = Home();
		home.SelectMode(true);
		home.Select_Player("left");
		// For a coin-priced character, the first option under the panel's first child is shown and
		// the second is hidden.
		Assert.True(Active(home.Character_Unlock_panel));
		Assert.True(home.Character_Unlock_panel.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.False(home.Character_Unlock_panel.transform.GetChild(0).GetChild(1).gameObject.activeSelf);
		home.player_Unlock_Yes();
		// Unlocking character 3 costs 1000 coins: 1200 minus 1000 leaves 200. The character's lock
		// is at index id - 1, so index 2.
		Assert.Equal(200, GlobalValues.Coins);
		Assert.False(home.Player_A_Locks[2].activeSelf);
		Assert.Equal("Character has been unlocked.", GameObject.Find("ToastText").GetComponent<Text>().text);

		// The data path is saved and restored around Reset so that the restarted game reads the
		// same stored prefs.
		string prefs = Application.persistentDataPath;
		Engine.Reset();
		Application.persistentDataPath = prefs;
		Assert.Equal(1, GlobalValues.Get_Character_Lock_Status(3));
		Assert.Equal(200, GlobalValues.Coins);
	}

	[Fact]
	public void UnlocksWithTooFewCoinsChargeNothing()
	{
		GlobalValues.Coins = 1499;
		var home = Home();
		// Asking for locked arena 3 opens the unlock panel instead of loading the match.
		home.LoadLevel(3);
		Assert.True(Active(home.Arena_Unlock_Panel));
		// With 1499 coins, one short of the 1500 price, nothing is unlocked and nothing is
		// charged.
		home.arena_unlock_Yes();
		Assert.Equal(0, GlobalValues.Get_Arena_Lock_Status(3));
		Assert.Equal("Not enough coins.", GameObject.Find("ToastText").GetComponent<Text>().text);
		GlobalValues.Coins = 1500;
		home.arena_unlock_Yes();
		Assert.Equal(1, GlobalValues.Get_Arena_Lock_Status(3));
		// At exactly 1500 coins the purchase goes through and the balance drops to zero.
		Assert.Equal(0, GlobalValues.Coins);
		GlobalValues.Coins = 999;
		GlobalValues.RightPlayer = 4;
		home.Select_Player("right");
		// 999 coins is not enough for character 4, so both the balance and the lock stay as they
		// were.
		home.player_Unlock_Yes();
		Assert.Equal(999, GlobalValues.Coins);
		Assert.Equal(0, GlobalValues.Get_Character_Lock_Status(4));
	}

	[Fact]
	public void NumberTwoOffersRatingOrLikingInsteadOfCoins()
	{
		GlobalValues.Coins = 5000;
		GlobalValues.LeftPlayer = 2;
		var home = Home();
		home.Select_Player("left");
		// Character 2 shows the second option, the rate or like offer, in place of a coin price.
		Assert.True(home.Character_Unlock_panel.transform.GetChild(0).GetChild(1).gameObject.activeSelf);
		home.player_Unlock_Yes();
		Assert.Equal(1, GlobalValues.Get_Character_Lock_Status(2));
		home.LoadLevel(2);
		Assert.False(home.Arena_Unlock_Panel.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		home.arena_unlock_Yes();
		Assert.Equal(1, GlobalValues.Get_Arena_Lock_Status(2));
		// Character 2 and arena 2 are unlocked by the rating and liking offers, and neither
		// touches the 5000 coins.
		Assert.Equal(5000, GlobalValues.Coins);
	}

	[Fact]
	public void RateLikeAndShareRewardOnce()
	{
		var home = Home();
		home.RateUs();
		// Rating opens the store page and also unlocks character 2.
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.wrestling", Application.lastOpenedURL);
		Assert.Equal(1, GlobalValues.Get_Character_Lock_Status(2));
		Assert.False(home.Player_A_Locks[1].activeSelf);
		home.LikeUs();
		Assert.Equal("https://social.example/example-studio/", Application.lastOpenedURL);
		Assert.Equal(1, GlobalValues.Get_Arena_Lock_Status(2));
		// Sharing twice still pays only 30 coins, so the share reward is paid once.
		home.ShareUs();
		home.ShareUs();
		Assert.Equal(30, GlobalValues.Coins);
		GlobalValues.Set_Character_Lock_Status(2, 0);
		// Once character 2 is relocked by hand, rating again does not unlock it a second time.
		home.RateUs();
		Assert.Equal(0, GlobalValues.Get_Character_Lock_Status(2));
	}

	[Fact]
	public void RewardedAdGivesFiftyCoinsOnlyWhenAnAdShows()
	{
		var home = Home();
		home.ShowRewardedForCoins();
		// The 50 coins arrive between 0.7 s and 0.9 s after the request, not at once.
		Engine.Run(0.7f);
		Assert.Equal(0, GlobalValues.Coins);
		Engine.Run(0.2f);
		Assert.Equal(50, GlobalValues.Coins);
		Assert.Equal(1, Advertisement.shown);
		// When no ad is ready, a request gives no coins.
		Advertisement.ready = false;
		home.ShowRewardedForCoins();
		Engine.Run(1f);
		Assert.Equal(50, GlobalValues.Coins);
	}

	[Fact]
	public void DifficultyWrapsAndTheSliderSetsTheVolume()
	{
		var home = Home();
		// Stepping down from the first level wraps to level 3, "Expert", with difficulty 0.4.
		// Stepping up from 3 wraps to "Easy".
		home.Set_Difficulty_Level(-1);
		Assert.Equal(3, GlobalValues.difficulty_num);
		Assert.Equal(0.4f, GlobalValues.difficulty);
		Assert.Equal("Expert", home.Difficulty_Text.text);
		home.Set_Difficulty_Level(1);
		Assert.Equal("Easy", home.Difficulty_Text.text);
		home.Set_Difficulty_Level(1);
		Assert.Equal(0.2f, GlobalValues.difficulty);
		var slider = Find<Slider>("VolumeSlider");
		slider.value = 0.3f;
		// The slider value goes to the Ads audio source and to the stored SoundVolume.
		home.OnSliderValueChange(slider);
		Assert.Equal(0.3f, GameObject.Find("Ads").GetComponent<AudioSource>().volume);
		Assert.Equal(0.3f, GlobalValues.SoundVolume);
	}

	[Fact]
	public void PurchasesOnlyLogThatTheyWillNotWork()
	{
		var home = Home();
		string log = Log(() => { home.RemoveAds(); home.RestorePurchases(); });
		// Each purchase call writes one warning line and grants nothing.
		Assert.Equal(2, log.Split('\n').Count(l => l.Contains("In App purchases will not work")));
		Assert.Equal(0, GlobalValues.Coins);
	}

	[Fact]
	public void ToastShowsTheTextAndHidesItAfterTheDelay()
	{
		Home();
		var group = Find<CanvasGroup>("Toast");
		// The toast starts hidden, with alpha at zero.
		Assert.Equal(0, group.alpha);
		Toast.current.Show("Hello", 1f);
		Assert.Equal("Hello", Find<Text>("ToastText").text);
		Assert.Equal(1, group.alpha);
		Engine.Run(0.9f);
		Assert.Equal(1, group.alpha);
		// A second Show at 0.9 s restarts the one-second timer, so the toast is still visible at
		// 1.1 s and only hides at 2.0 s.
		Toast.current.Show("Again", 1f);
		Engine.Run(0.2f);
		Assert.Equal(1, group.alpha);
		Engine.Run(0.9f);
		Assert.Equal(0, group.alpha);
	}

	[Fact]
	public void StoreLinksFollowTheBuildAndRatingIsAskedAfterFiveGames()
	{
		var method = MostUsedMethod.Instance;
		Load(1);
		// The singleton survives a scene load as the same instance.
		Assert.Same(method, MostUsedMethod.Instance);
		Assert.Equal("http://play.google.com/store/search?q=pub:", method.getMoreAppLink());
		Assert.Equal("https://social.example/example-studio/", method.getlikeUsLink());
		method.gamePlayedCount = 5;
		// The rating prompt needs more than five games played: it is off at 5 and on at 6.
		// YesRateUs turns it off for good.
		Assert.False(method.ShouldShowRate());
		method.gamePlayedCount = 6;
		Assert.True(method.ShouldShowRate());
		method.YesRateUs();
		Assert.False(method.ShouldShowRate());
		Assert.Equal("https://play.google.com/store/apps/details?id=com.example.wrestling", Application.lastOpenedURL);
	}

	[Fact]
	public void AmazonBuildsGetAmazonLinks()
	{
		GlobalValues.isAmazon = true;
		var method = MostUsedMethod.Instance;
		// One frame is run so the instance can pick up the isAmazon flag before its links are
		// read.
		Engine.Frame();
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.wrestling", method.getRateUsLink());
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.wrestling&showAll=1", method.getMoreAppLink());
		Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.example.wrestling", method.getshareUsLink());
		Assert.True(method.shouldShowRemoveAdsButton());
	}

	[Fact]
	public void ShareSendsTheScreenshotWithTheMessageAndLink()
	{
		Screen.width = 8;
		Screen.height = 4;
		// Empty link and message strings fall back to defaults. Passing true captures a screenshot
		// into the persistent data folder.
		MostUsedMethod.Instance.shareMethod("", "", true);
		Assert.True(MostUsedMethod.isTakenAlready);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screentoshare.png")));
		// The share intent is sent 0.4 s later. It carries the image stream and the default
		// message, joined to the store link by a newline.
		string log = Log(() => Engine.Run(0.4f));
		Assert.Contains("EXTRA_STREAM", log);
		Assert.Contains("This Game is Awesome Play it and make your score best.\nhttps://play.google.com/store/apps/details?id=com.example.wrestling", log);
		Assert.Contains("startActivity", log);
	}

	[Fact]
	public void ShareWithoutAScreenshotSendsTextOnly()
	{
		MostUsedMethod.Instance.shareMethod("http://link", "Hi", false);
		string log = Log(() => Engine.Run(0.4f));
		Assert.DoesNotContain("EXTRA_STREAM", log);
		Assert.Contains("setType(text/plain)", log);
		Assert.DoesNotContain("image/jpeg", log);
		// Without a screenshot the intent has only a text/plain message, made of the message, a
		// newline, then the link.
		Assert.Contains("putExtra(null, Hi\nhttp://link)", log);
		Assert.Contains("startActivity", log);
	}

	/// <summary>
	/// Four clips are made. Index 3 is the looping music, and the other indices are effects.
	/// </summary>
	static AudioClip[] Clips() { return new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() }; }

	[Fact]
	public void SoundPlaysMusicAndEffectsAndMutesWhenOff()
	{
		var clips = Clips();
		Build(() => Scenes.Obj("SoundManager").AddComponent<SoundManager>().AudioFiles = clips);
		var sources = Find<SoundManager>("SoundManager").GetComponents<AudioSource>();
		// The first AudioSource plays clips[3] as looping music at volume 0.2.
		Assert.Same(clips[3], sources[0].clip);
		Assert.True(sources[0].loop && sources[0].isPlaying);
		Assert.Equal(0.2f, sources[0].volume);
		SoundManager.current.Play(2, 0.5f, 1.2f, true);
		// Effects play on a second AudioSource with the volume, pitch and loop flag passed in.
		var effects = SoundManager.current.GetComponents<AudioSource>()[1];
		Assert.Same(clips[2], effects.clip);
		Assert.Equal(1.2f, effects.pitch);
		Assert.True(effects.loop);
		Assert.True(effects.isPlaying);

		// Turning sound off mutes every source and stores 0 under "sound". A later Play leaves the
		// effect clip unchanged.
		SoundManager.current.isSound = false;
		Assert.All(SoundManager.current.GetComponents<AudioSource>(), a => Assert.True(a.mute));
		Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
		SoundManager.current.Play(1);
		Assert.Same(clips[2], effects.clip);
	}

	[Fact]
	public void ABodyMovingDownPlaysClipOne()
	{
		var clips = Clips();
		Build(() =>
		{
			Scenes.Obj("SoundManager").AddComponent<SoundManager>().AudioFiles = clips;
			Scenes.Obj("Floor").AddComponent<OnParticaled>();
			Scenes.Obj("Body").AddComponent<Rigidbody>();
		});
		var body = Find<Rigidbody>("Body");
		body.velocity = new Vector3(0, 1, 0);
		// A body moving upward makes no sound, so the SoundManager still has only its music
		// source.
		GameObject.Find("Floor").SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject, relativeVelocity = new Vector3(0, -4, 0) });
		Assert.Single(SoundManager.current.GetComponents<AudioSource>());
		body.velocity = new Vector3(0, -1, 0);
		GameObject.Find("Floor").SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject, relativeVelocity = new Vector3(0, -4, 0) });
		// When the body moves downward, the impact with relativeVelocity magnitude 4 plays clip 1
		// at volume 0.8 and pitch 0.7.
		var effects = SoundManager.current.GetComponents<AudioSource>()[1];
		Assert.Same(clips[1], effects.clip);
		Assert.Equal(0.8f, effects.volume, 3);
		Assert.Equal(0.7f, effects.pitch, 3);
	}

	[Fact]
	public void MenuCameraGlidesArrivesAfterFourSecondsThenOrbits()
	{
		Load(1);
		var camera = GameObject.Find("Main Camera").transform;
		Vector3 target = GameObject.Find("CamPos2").transform.position;
		float start = Vector3.Distance(camera.position, target);
		Engine.Run(1f);
		// The camera gets closer to CamPos2 within the first second.
		Assert.True(Vector3.Distance(camera.position, target) < start);
		Engine.Run(2.9f);
		// Is_Camera_reached is still false at 3.9 s and true at 4.1 s.
		Assert.False(MenuSmoothCamera.current.Is_Camera_reached);
		Engine.Run(0.2f);
		Assert.True(MenuSmoothCamera.current.Is_Camera_reached);
		Vector3 center = GameObject.Find("CenterObject").transform.position, before = camera.position;
		Engine.Run(1f);
		Assert.True(Vector3.Distance(before, camera.position) > 0.1f);
		// After arriving, the camera keeps moving at a constant distance from CenterObject, so it
		// orbits the center.
		Assert.Equal(Vector3.Distance(before, center), Vector3.Distance(camera.position, center), 3);
	}

	[Fact]
	public void CameraTargetsSwitchOnClickOrTimerAndTransferLoadsTheScene()
	{
		Load(1);
		var camera = GameObject.Find("Main Camera");
		var near = Scenes.Obj("Near").AddComponent<CameraTargetSet>();
		near.MainCamera = MenuSmoothCamera.current;
		near.Target = GameObject.Find("CenterObject").transform;
		near.Speed = 9;
		near.ExtraNear = true;
		// Clicking sets the camera's target. ExtraNear also lowers the near clip plane to 0.02.
		near.gameObject.SendMessage("OnMouseUp");
		Assert.Same(near.Target, MenuSmoothCamera.current.Target);
		Assert.Equal(0.02f, camera.GetComponent<Camera>().nearClipPlane);
		var timed = Scenes.Obj("Timed").AddComponent<CameraTargetSet>();
		timed.MainCamera = MenuSmoothCamera.current;
		timed.Target = GameObject.Find("CamPos1").transform;
		// A Timed value switches the target without a click, and it has done so by 0.2 s.
		timed.Timed = 0.11f;
		Engine.Run(0.2f);
		Assert.Same(timed.Target, MenuSmoothCamera.current.Target);

		var transfer = Scenes.Obj("Play").AddComponent<TransferToGame>();
		transfer.MainCamera = camera.GetComponent<Camera>();
		transfer.CamTransform = GameObject.Find("CamPos1").transform;
		// Created with false as the third argument, this loading object starts hidden. The
		// transfer moves the camera and then loads SceneName.
		transfer.LoadingText = Scenes.Obj("Loading", null, false);
		transfer.SmoothTime = 0.1f;
		transfer.SceneName = "PreHome";
		transfer.gameObject.SendMessage("OnMouseUp");
		Engine.Run(1f);
		Assert.Equal("PreHome", Application.loadedLevelName);
	}
}
