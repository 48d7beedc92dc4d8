/*
 * Registers the game's four scenes with the engine host in build order and builds each scene in
 * code when it loads. PreHome gets the loading text, Home gets the menu objects wired into
 * HomeScene, and both match scenes share the Match builder. Obj and Text are the helpers that
 * create, parent and activate every object. Arena and Fighter build template objects, mark them as
 * prefabs and hand them to PlayerInitializer in lists. The order of the AddScene calls fixes the
 * indexes that LoadLevel(0) and LoadLevel(1) use, and the creation order of children fixes the
 * indexes that GetChild lookups rely on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: the scenes in build order, built in code with the objects, names and values the
/// scripts look up. Missing art (clips, materials) is a blank placeholder.
/// </summary>
public static class Scenes
{
	public static void AddAll()
	{
		// The first scene added is index 0, which is the one Program loads first with
		// LoadLevel(0).
		Engine.AddScene("PreHome", PreHome);
		Engine.AddScene("Home", Home);
		// SinglePlayer and TwoPlayers take the same builder, so indexes 2 and 3 build identical
		// objects.
		Engine.AddScene("SinglePlayer", Match);
		Engine.AddScene("TwoPlayers", Match);
	}

	/// <summary>
	/// With a null parent the object stays at the root, and Engine.Load awakens scenes from their
	/// root objects after the build. Passing active false makes a hidden panel.
	/// </summary>
	public static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The constraint allows a subclass of Text, but every call in this file passes Text itself.
	/// </summary>
	public static T Text<T>(string name, string text, Transform parent = null) where T : Text, new()
	{
		var t = Obj(name, parent).AddComponent<T>();
		t.text = text;
		return t;
	}

	static void PreHome()
	{
		Obj("PreHome").AddComponent<PreHome>();
		// The TextChangingScript goes on the same object as the Text, not on a separate one.
		Text<Text>("LoadingText", "Loading.").gameObject.AddComponent<TextChangingScript>();
	}

	// A panel whose child 0 holds the coin offer (child 0) and the rate/like offer (child 1).
	static GameObject UnlockPanel(string name)
	{
		// Only the panel starts inactive. The two offers under it stay active, so they appear as
		// soon as the panel is activated.
		var panel = Obj(name, null, false);
		var offers = Obj("Offers", panel.transform);
		Obj("CoinOffer", offers.transform);
		Obj("FreeOffer", offers.transform);
		return panel;
	}

	// One lock icon per number, each under a button whose child 0 is the tinted image.
	static List<GameObject> Locks(string prefix, int count, bool tinted)
	{
		var locks = new List<GameObject>();
		// Numbers run from 1 to count, matching the 1-based numbers in GlobalValues, so list index
		// i-1 holds the lock for number i.
		for (int i = 1; i <= count; i++)
		{
			var button = Obj(prefix + i);
			var icon = Obj("Icon", button.transform);
			// Only character buttons get an Image on their Icon; arena buttons have an Icon with
			// no Image.
			if (tinted) icon.AddComponent<Image>();
			// The list stores the Lock child, which is child 1 of its button, not the button
			// itself.
			locks.Add(Obj("Lock", button.transform));
		}
		return locks;
	}

	static void Home()
	{
		var ads = Obj("Ads");
		ads.AddComponent<Ads_Script>();
		ads.AddComponent<AudioSource>();
		ads.AddComponent<CoinsManager>();
		// As a prefab, the Ads object is left standing by every scene load and gets no Awake or
		// updates of its own; HomeScene receives it through its prefab field.
		Engine.MakePrefab(ads);
		Toast();

		var camera = Obj("Main Camera");
		// Camera.main finds the camera by this tag, so renaming the tag breaks that lookup.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MenuSmoothCamera>().Speed = 5;
		camera.AddComponent<CameraScript>().speed = 10;
		Obj("CamPos1").transform.position = new Vector3(0, 3, -12);
		Obj("CamPos2").transform.position = new Vector3(0, 2, -6);
		Obj("CenterObject");

		var home = Obj("HomeScene").AddComponent<HomeScene>();
		home.prefab = ads;
		home.Difficulty_Text = Text<Text>("DifficultyText", "Easy");
		home.Coins_Number = Text<Text>("CoinsNumber", "0");
		// The two lists pair by index: Easy goes with 0.1 and Expert with 0.4. Index 0 matches the
		// 0.1 that GlobalValues.difficulty starts with.
		home.Difficulty_Text_List = new List<string> { "Easy", "Normal", "Hard", "Expert" };
		home.Difficulty_Values = new List<float> { 0.1f, 0.2f, 0.3f, 0.4f };
		home.Player_A_Locks = Locks("LeftCharacter", 4, true);
		home.Player_B_Locks = Locks("RightCharacter", 4, true);
		home.Arena_Locks = Locks("Arena", 4, false);
		home.noads = Obj("NoAds");
		home.restore = Obj("Restore");
		home.Home_Panel = Obj("HomePanel");
		home.Select_Player_Panel = Obj("SelectPlayerPanel", null, false);
		home.Select_Arena_Panel = Obj("SelectArenaPanel", null, false);
		home.Setting_Panel = Obj("SettingPanel", null, false);
		home.loading_panel = Obj("LoadingPanel", null, false);
		home.left_select_panel = Obj("LeftSelectPanel");
		home.right_select_panel = Obj("RightSelectPanel");
		home.left_selected = Obj("LeftSelected", null, false);
		home.right_selected = Obj("RightSelected", null, false);
		home.select_random_player_btn = Obj("RandomPlayerButton");
		home.Character_Unlock_panel = UnlockPanel("CharacterUnlockPanel");
		home.Arena_Unlock_Panel = UnlockPanel("ArenaUnlockPanel");
		home.Locked_Color = new Color(0.3f, 0.3f, 0.3f);
		home.Unlocked_Color = Color.white;
		// The slider starts at full volume, the same value GlobalValues.SoundVolume returns when
		// nothing is saved.
		Obj("VolumeSlider").AddComponent<Slider>().value = 1;
	}

	/// <summary>
	/// Both Home and Match call this, because each scene load destroys every root object that is
	/// not a prefab, so the toast must be rebuilt in every scene.
	/// </summary>
	static void Toast()
	{
		var toast = Obj("Toast");
		toast.AddComponent<CanvasGroup>();
		toast.AddComponent<Toast>();
		Text<Text>("ToastText", "", toast.transform);
	}

	static GameObject Arena(int n)
	{
		var arena = Obj("Arena" + n);
		// The floor is a 10 by 0.1 by 10 box and is the only collider in an arena.
		Obj("Floor", arena.transform).AddComponent<BoxCollider>().size = new Vector3(10, 0.1f, 10);
		// The two spawn points sit 3 units apart on z and 1 unit above the arena root.
		Obj("LeftSpawn", arena.transform).transform.localPosition = new Vector3(0, 1, -1.5f);
		Obj("RightSpawn", arena.transform).transform.localPosition = new Vector3(0, 1, 1.5f);
		// Four arenas are built, each kept as a prefab template.
		Engine.MakePrefab(arena);
		return arena;
	}

	/// <summary>
	/// Each body part is a 0.3 unit cube collider with a Rigidbody. Fighter uses the returned
	/// Rigidbody to wire the part into Controls and Balance.
	/// </summary>
	static Rigidbody Body(string name, Transform parent, Vector3 localPosition)
	{
		var go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		go.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		return go.AddComponent<Rigidbody>();
	}

	// Children keep the indexes the scripts use: 3 chest, 4 PlayerHealth and AI, 5 legs with Balance.
	static GameObject Fighter(int n, GameObject blood)
	{
		var root = Obj("Fighter" + n);
		var controls = root.AddComponent<Controls>();
		Rigidbody leftFoot = Body("LeftFoot", root.transform, new Vector3(-0.2f, -0.9f, 0));
		Rigidbody rightFoot = Body("RightFoot", root.transform, new Vector3(0.2f, -0.9f, 0));
		// Arms is child 2 of the root, and its child 0 is Hand, the fist that Program sends the
		// collision to. Creation order sets every index, so adding a part earlier shifts them.
		var arms = Obj("Arms", root.transform);
		Rigidbody hand = Body("Hand", arms.transform, new Vector3(-0.3f, 0.5f, 0.4f));
		Rigidbody upperArm = Body("UpperArm", arms.transform, new Vector3(-0.3f, 0.5f, 0.1f));
		Rigidbody hand2 = Body("Hand2", arms.transform, new Vector3(0.3f, 0.5f, 0.4f));
		Rigidbody upperArm2 = Body("UpperArm2", arms.transform, new Vector3(0.3f, 0.5f, 0.1f));
		Rigidbody chest = Body("Chest", root.transform, new Vector3(0, 0.5f, 0));
		var health = Obj("Health", root.transform).AddComponent<PlayerHealth>();
		// AI shares the Health object, which is child 4 of the root.
		var ai = health.gameObject.AddComponent<AI>();
		Rigidbody legs = Body("Legs", root.transform, Vector3.zero);
		var balance = legs.gameObject.AddComponent<Balance>();

		// Feet, chest and legs get a ConstantForce here. Balance reads the foot and leg forces
		// back through GetComponent further down, so this loop must run before that.
		foreach (var rb in new[] { leftFoot, rightFoot, chest, legs }) rb.gameObject.AddComponent<ConstantForce>();
		foreach (var rb in new[] { hand, upperArm, hand2, upperArm2 }) rb.gameObject.AddComponent<HingeJoint>();
		// Both hands get a FistsHit, and both share the one Blood prefab.
		foreach (var fist in new[] { hand, hand2 }) fist.gameObject.AddComponent<FistsHit>().BloodPrefab = blood;

		controls.Chest = chest;
		controls.LegsRoot = legs;
		controls.LegsBalance = balance;
		controls.Primary = hand;
		controls.Primary_up = upperArm;
		controls.Primary2 = hand2;
		controls.Primary2_up = upperArm2;
		controls.leftFoot = leftFoot;
		controls.rightFoot = rightFoot;
		// The spring joints sit on the feet, and the same two joints are also given to
		// Balance.Springed.
		controls.leftSpring = leftFoot.gameObject.AddComponent<SpringJoint>();
		controls.rightSpring = rightFoot.gameObject.AddComponent<SpringJoint>();
		controls.Strength = 50;

		health.Legs = balance;
		ai.Control = controls;
		ai.Hand = hand.transform;
		ai.Hand2 = hand2.transform;
		ai.Chest = chest.transform;
		ai.HoldingDistance = 1.5f;
		// The AI is built disabled, so the engine calls none of its Start or update methods until
		// something enables it.
		ai.enabled = false;

		balance.Chest = chest.transform;
		balance.Forced = new[] { leftFoot.GetComponent<ConstantForce>(), rightFoot.GetComponent<ConstantForce>() };
		balance.Fixed = new[] { chest };
		balance.Jointed = new HingeJoint[0];
		balance.Springed = new[] { controls.leftSpring, controls.rightSpring };
		balance.Health = health;
		balance.Control = controls;
		balance.Visualizer = legs.gameObject.AddComponent<BoneVisualizer>();
		balance.Visualizer.Bones = new Transform[0];
		balance.Controller = legs.GetComponent<ConstantForce>();
		balance.IsHolding = true;
		// Mask 1 selects only layer 0 under the (1 << layer) test that Physics.Raycast applies.
		balance.Mask = 1;
		// The whole fighter tree becomes a template, the same as each arena.
		Engine.MakePrefab(root);
		return root;
	}

	static void Match()
	{
		var manager = Obj("GameManager").AddComponent<GameManager>();
		manager.Final = Obj("Final", null, false);
		manager.Players = new[] { "Red", "Blue" };
		manager.PlayersEng = new[] { "Red", "Blue" };
		manager.ShowResult = Text<Text>("ShowResult", "");
		manager.PausePanel = Obj("PausePanel", null, false);
		manager.GameOverPanel = Obj("GameOverPanel", null, false);
		manager.Need_Chance_Panel = Obj("NeedChancePanel", null, false);
		// SponsorText sits inactive under a Content child of the Need Chance panel.
		Obj("SponsorText", Obj("Content", manager.Need_Chance_Panel.transform).transform, false);
		// The wins array holds Red at index 0 and Blue at index 1, the same order as Players.
		manager.wins = new[] { Text<Text>("RedWins", ""), Text<Text>("BlueWins", "") };
		manager.WinText = Text<Text>("WinText", "");
		manager.WinText.gameObject.SetActive(false);

		// There are four blank clips, and only the last one is named Music.
		Obj("SoundManager").AddComponent<SoundManager>().AudioFiles = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip { name = "Music" } };
		Toast();
		// Both bars start filled to 0.8.
		Obj("Left").AddComponent<Image>().fillAmount = 0.8f;
		Obj("Right").AddComponent<Image>().fillAmount = 0.8f;
		Text<Text>("RedWinsCount", "");
		Text<Text>("BlueWinsCount", "");
		Obj("ParticleCollector").tag = "ParticleCollector";

		var blood = Obj("Blood");
		blood.AddComponent<ParticleAnimator>();
		blood.AddComponent<ParticleEmitter>();
		Engine.MakePrefab(blood);

		var init = Obj("PlayerInitializer").AddComponent<PlayerInitializer>();
		init.Arena_position = Obj("ArenaPosition").transform;
		init.ArenaPrefabs = new List<GameObject>();
		init.playerprefabs = new List<GameObject>();
		// Each pass puts arena n and fighter n at list index n-1, in line with the 1-based arena
		// and character numbers.
		for (int n = 1; n <= 4; n++)
		{
			init.ArenaPrefabs.Add(Arena(n));
			init.playerprefabs.Add(Fighter(n, blood));
		}
		init.WhiteSkyBox = new Material { name = "WhiteSky" };
		init.BlackSkyBox = new Material { name = "BlackSky" };
	}
}
