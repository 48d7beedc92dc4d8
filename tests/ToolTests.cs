/*
 * Checks the general-purpose scene helpers, each built into an empty scene with `Build` and driven
 * by sent messages, key and mouse input, and frames: screen-relative GUI placement and font
 * sizing, the FPS label, texture dragging, settings bars and sliders backed by `PlayerPrefs`, the
 * full-screen toggle, language switching, device-based component pruning, first-launch counting,
 * show/hide switchers, click helpers, clearing death counts, and writing a texture with a separate
 * alpha map. The GUI sizes assume a default 1280 by 720 screen until a test changes `Screen.width`
 * or `Screen.height`. Assertions that use `GameObject.Find` rely on it finding only active
 * objects, so a null result means the object is inactive or gone.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : GameTest
{
	[Fact]
	public void GuiLayoutFollowsTheScreenAndFpsShowsTheRate()
	{
		Build(() =>
		{
			var panel = Scenes.Obj("Panel");
			panel.AddComponent<GUITexture>();
			var place = panel.AddComponent<GUIScreenPosition>();
			place.screenPosX = 0.25f;
			place.screenPosY = 0.5f;
			place.screenSizeX = 0.1f;
			place.screenSizeY = 0.2f;
			place.Dynamic = true;
			var label = Scenes.Obj("Label");
			label.AddComponent<GUIText>().text = "Top\n";
			var size = label.AddComponent<GUITextSize>();
			size.Size = 10;
			size.Dynamic = true;
			label.AddComponent<GUITextFields>().Strings = new[] { "a", "b" };
			Scenes.Obj("Fps").AddComponent<Text>();
			GameObject.Find("Fps").AddComponent<FPS>();
			Scenes.Obj("NoText").AddComponent<FPS>();
		});
		Rect inset = Find<GUITexture>("Panel").pixelInset;
		// The fractions are taken of a 1280 by 720 screen: 0.25 × 1280 = 320, 0.5 × 720 = 360, 0.1
		// × 1280 = 128 and 0.2 × 720 = 144.
		Assert.Equal(new Rect(320, 360, 128, 144), inset);
		// The lines in Strings are appended after the existing text, each one ending in a newline.
		Assert.Equal("Top\na\nb\n", Find<GUIText>("Label").text);
		// A font size of 7 at 720 pixels high and 10 at 1000 matches Size × height / 1000, rounded
		// down (7.2 gives 7).
		Assert.Equal(7, Find<GUIText>("Label").fontSize);
		// An FPS component with no Text beside it disables itself.
		Assert.False(Find<FPS>("NoText").enabled);
		Screen.width = 2000;
		Screen.height = 1000;
		Engine.Run(0.5f);
		// Because Dynamic is set, the layout follows the new screen size: 0.25 × 2000 = 500.
		Assert.Equal(500, Find<GUITexture>("Panel").pixelInset.x);
		Assert.Equal(10, Find<GUIText>("Label").fontSize);
		// The frame rate is zero-padded to three digits.
		Assert.Equal("050 FPS", Find<Text>("Fps").text);
	}

	[Fact]
	public void GuiTextureDragsWithinItsBounds()
	{
		Build(() =>
		{
			var knob = Scenes.Obj("Knob");
			knob.AddComponent<GUITexture>();
			knob.transform.position = new Vector3(0.5f, 0.5f, 0);
			var drag = knob.AddComponent<GUITExtureDrag>();
			drag.SyncX = true;
			drag.MaxX = drag.MaxY = 1;
		});
		var drag = Find<GUITExtureDrag>("Knob");
		Input.mousePosition = new Vector3(640, 360, 0);
		drag.gameObject.SendMessage("OnMouseDown");
		Input.mousePosition = new Vector3(960, 360, 0);
		Engine.Frame();
		// Moving from x 640 to 960 is 320 pixels, and 320 / 1280 = 0.25 of the screen, so the knob
		// goes from 0.5 to 0.75.
		Assert.Equal(0.75f, drag.transform.position.x, 4);
		Input.mousePosition = new Vector3(1400, 360, 0);
		Engine.Frame();
		Engine.Frame();
		Input.mousePosition = new Vector3(320, 360, 0);
		Engine.Frame();
		// At 1400 the offset is 760 / 1280 = 0.59375, which puts the knob at 1.09375, past MaxX.
		// It stays there when the mouse goes back to 320.
		Assert.Equal(1.09375f, drag.transform.position.x, 4);
		drag.gameObject.SendMessage("OnMouseUp");
		Engine.Frame();
		// After OnMouseUp, further frames leave the knob where it is.
		Assert.Equal(1.09375f, drag.transform.position.x, 4);
	}

	[Fact]
	public void SettingsBarsResizeByDragRestoreTheirPrefAndShowIt()
	{
		PlayerPrefs.SetFloat("BloodAmount", 0.4f);
		PlayerPrefs.SetFloat("Volume", 0.5f);
		Build(() =>
		{
			var bar = Scenes.Obj("Bar");
			var move = bar.AddComponent<BarMove>();
			move.Sensitivity = 0.01f;
			var value = bar.AddComponent<BarValueSet>();
			value.Bar = move;
			value.Prefs = "BloodAmount";
			value.Indicator = bar.AddComponent<TextMesh>();
			value.IndicatorBuff = 100;
			value.IndicatorSt = "%";
			Scenes.Obj("Handle").AddComponent<BarMoveExternal>().Bar = move;
			var slider = Scenes.Obj("Slider").AddComponent<SettingSliderValueSet>();
			slider.Max = 2;
			slider.Prefs = "Volume";
			slider.Indicator = slider.gameObject.AddComponent<GUIText>();
			slider.IndicatorBuff = 100;
		});
		var bar = Find<BarMove>("Bar");
		// At start the bar reads its stored 0.4 as its x scale, and the indicator shows 0.4 × 100
		// followed by "%".
		Assert.Equal(0.4f, bar.transform.localScale.x, 4);
		Assert.Equal(2, bar.transform.localPosition.x, 4);
		Assert.Equal("40%", Find<TextMesh>("Bar").text);
		// The slider's position and its label come from the stored Volume of 0.5, and the label
		// shows 0.5 × 100.
		Assert.Equal(0.5f, GameObject.Find("Slider").transform.position.x, 4);
		Assert.Equal("50", Find<GUIText>("Slider").text);

		// The first frame records the mouse at x 100 before the handle is pressed.
		Input.mousePosition = new Vector3(100, 0, 0);
		Engine.Frame();
		GameObject.Find("Handle").SendMessage("OnMouseDown");
		Input.mousePosition = new Vector3(140, 0, 0);
		Engine.Frame();
		// A 40-pixel drag adds 40 × 0.01 × 450 / 1280 = 0.140625, giving 0.540625, and the new
		// value is written back to the pref.
		Assert.Equal(0.4f + 40 * 0.01f * 450 / 1280, bar.transform.localScale.x, 4);
		Assert.Equal(0.4f + 40 * 0.01f * 450 / 1280, PlayerPrefs.GetFloat("BloodAmount"), 4);
		GameObject.Find("Handle").SendMessage("OnMouseUp");
		Input.mousePosition = new Vector3(150, 0, 0);
		Engine.Frame();
		// After OnMouseUp the bar stops following the mouse.
		Assert.False(bar.Move);
		GameObject.Find("Slider").transform.position = new Vector3(1.5f, 0, 0);
		Engine.Frame();
		// Moving the slider stores its x position directly as the Volume pref.
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("Volume"));
	}

	[Fact]
	public void FullScreenToggleHalvesTheResolutionAndLanguageSwitchesRefreshTexts()
	{
		var windowed = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		var check = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		Build(() =>
		{
			var toggle = Scenes.Obj("FullScreen");
			toggle.AddComponent<MeshRenderer>();
			var set = toggle.AddComponent<ResolutionSet>();
			set.Tex = windowed;
			set.CheckTex = check;
			Scenes.Obj("Language").AddComponent<LanguageSwitch>();
			var title = Scenes.Obj("Title");
			title.AddComponent<GUIText>();
			var language = title.AddComponent<GUITextLanguage>();
			language.RussianText = "Борьба";
			language.EnglishText = "Wrestle";
			Scenes.Obj("Static").AddComponent<StaticLanguageSwitch>();
			var mesh = Scenes.Obj("Mesh");
			mesh.AddComponent<TextMesh>();
			var meshText = mesh.AddComponent<StaticTextLanguage>();
			meshText.Type = TextTypeEnum.Text_Mesh;
			meshText.English = "Play";
			meshText.Russian = "Играть";
			var gui = Scenes.Obj("Gui");
			gui.AddComponent<GUIText>();
			var guiText = gui.AddComponent<StaticTextLanguage>();
			guiText.English = "Quit";
			guiText.Russian = "Выход";
		});
		var renderer = Find<Renderer>("FullScreen");
		// The screen starts full at 1280 wide, and the toggle shows the check texture.
		Assert.Equal(1280, Screen.width);
		Assert.Same(check, renderer.material.mainTexture);
		renderer.gameObject.SendMessage("OnMouseUp");
		// Switching to windowed mode halves the width to 640, shows the plain texture and stores 0
		// under "FullScreen".
		Assert.Equal(640, Screen.width);
		Assert.False(Screen.fullScreen);
		Assert.Same(windowed, renderer.material.mainTexture);
		Assert.Equal(0, PlayerPrefs.GetInt("FullScreen", 1));

		Assert.Equal("Wrestle", Find<GUIText>("Title").text);
		GameObject.Find("Language").SendMessage("OnMouseDown");
		// LanguageSwitch texts refresh on the frame after the click.
		Engine.Frame();
		Assert.Equal("Борьба", Find<GUIText>("Title").text);

		Assert.Equal("Play", Find<TextMesh>("Mesh").text);
		Assert.Equal("Quit", Find<GUIText>("Gui").text);
		// StaticLanguageSwitch updates both TextMesh and GUIText labels at once, within the same
		// message.
		GameObject.Find("Static").SendMessage("OnMouseDown");
		Assert.Equal("Играть", Find<TextMesh>("Mesh").text);
		Assert.Equal("Выход", Find<GUIText>("Gui").text);
	}

	/// <summary>
	/// The device type must be set before Build, because HandheldCheck chooses which components to
	/// keep when it starts.
	/// </summary>
	static void Devices(bool handheld)
	{
		if (handheld) SystemInfo.deviceType = DeviceType.Handheld;
		Build(() =>
		{
			var check = Scenes.Obj("Check").AddComponent<HandheldCheck>();
			var touch = Scenes.Obj("TouchScript").AddComponent<Test>();
			var mouse = Scenes.Obj("MouseScript").AddComponent<Test>();
			mouse.enabled = touch.enabled = false;
			check.HandheldComponents = new Component[] { touch, Scenes.Obj("TouchPad").transform };
			check.DesktopComponents = new Component[] { mouse, Scenes.Obj("MouseHint", null, false).transform };
		});
	}

	[Fact]
	public void DesktopKeepsItsComponentsAndDropsTheHandheldOnes()
	{
		Devices(false);
		Assert.Null(GameObject.Find("TouchScript").GetComponent<Test>());
		// A Transform entry in the list takes its whole object away with it, rather than just a
		// component.
		Assert.Null(GameObject.Find("TouchPad"));
		// The kept side is switched on: the disabled script becomes enabled and the hidden hint
		// becomes active.
		Assert.True(Find<Test>("MouseScript").enabled);
		Assert.NotNull(GameObject.Find("MouseHint"));
	}

	[Fact]
	public void HandheldKeepsItsComponentsAndDropsTheDesktopOnes()
	{
		Devices(true);
		Assert.True(Find<Test>("TouchScript").enabled);
		Assert.Null(GameObject.Find("MouseScript").GetComponent<Test>());
		Assert.Null(GameObject.Find("MouseHint"));
	}

	[Fact]
	public void FirstLoadCountsLaunchesAndSwitchersSwapAndToggle()
	{
		// Two launches are built in a row, and each one adds to the stored "Load" count.
		for (int launch = 1; launch <= 2; launch++)
			Build(() =>
			{
				var first = Scenes.Obj("FirstLoad").AddComponent<FirstLoad>();
				first.AddLoad = true;
				first.TargetLoads = new[] { true, false, true };
				first.LoadComponents = new Component[] { Scenes.Obj("Tutorial").transform };
				first.RegularComponents = new Component[] { Scenes.Obj("Menu").transform };
			});
		Assert.Equal(2, PlayerPrefs.GetInt("Load"));
		// After the second launch the first-load components stay and the regular ones are removed.
		Assert.NotNull(GameObject.Find("Tutorial"));
		Assert.Null(GameObject.Find("Menu"));

		Build(() =>
		{
			var swap = Scenes.Obj("Swap").AddComponent<Swapper>();
			swap.First = new[] { Scenes.Obj("A") };
			swap.Second = new[] { Scenes.Obj("B", null, false) };
			swap.Reusable = true;
			var shower = Scenes.Obj("Shower").AddComponent<MenuShower>();
			shower.Menu = Scenes.Obj("PauseMenu", null, false);
		});
		// Each click swaps which group is active, and Reusable lets it swap back again.
		GameObject.Find("Swap").SendMessage("OnMouseDown");
		Assert.Null(GameObject.Find("A"));
		Assert.NotNull(GameObject.Find("B"));
		GameObject.Find("Swap").SendMessage("OnMouseDown");
		Assert.NotNull(GameObject.Find("A"));
		Assert.Null(GameObject.Find("B"));
		// Escape toggles the pause menu, showing it and then hiding it.
		Key(KeyCode.Escape);
		Assert.NotNull(GameObject.Find("PauseMenu"));
		Key(KeyCode.Escape);
		Assert.Null(GameObject.Find("PauseMenu"));
	}

	[Fact]
	public void ClickHelpersLoadOpenQuitAndSetTimeScale()
	{
		Build(() =>
		{
			Scenes.Obj("Load").AddComponent<LoadLevel>().Level = "PreHome";
			Scenes.Obj("Url").AddComponent<OpenURLOnClick>().URL = "http://example.org";
			Scenes.Obj("Quit").AddComponent<QuitApplicationOnMouse>();
			Scenes.Obj("Slow").AddComponent<TimeScaleOnMouse>().TimeScale = 0.25f;
			Scenes.Obj("Escape").AddComponent<SwitchFullScreen>();
			Scenes.Obj("Music").AddComponent<MusicAtFirstLoad>();
			Scenes.Obj("Keep").AddComponent<DontDestroyOnLoad>();
			Scenes.Obj("Left").AddComponent<SelectPlayerNum>();
			Scenes.Obj("3").AddComponent<Collider2D>();
		});
		GameObject.Find("Url").SendMessage("OnMouseUp");
		Assert.Equal("http://example.org", Application.lastOpenedURL);
		GameObject.Find("Slow").SendMessage("OnMouseUp");
		Assert.Equal(0.25f, Time.timeScale);
		// The trigger's collider object is named "3", and the stored LeftPlayer becomes 3.
		GameObject.Find("Left").SendMessage("OnTriggerEnter2D", Find<Collider2D>("3"));
		Assert.Equal(3, GlobalValues.LeftPlayer);
		Input.SetKey("escape", true);
		Engine.Frame();
		Input.SetKey("escape", false);
		// The message is logged on the frame after Escape is released, and that pass also sets
		// MenuTempLoadCount to 1.
		Assert.Contains("called coroutine set full screen", Log(Engine.Frame));
		Assert.Equal(1, PlayerPrefs.GetInt("MenuTempLoadCount"));

		GameObject.Find("Load").SendMessage("OnMouseUp");
		Engine.Frame();
		Assert.Equal("PreHome", Application.loadedLevelName);
		// After the load, the objects marked to survive remain, while ordinary ones such as Url
		// are gone.
		Assert.NotNull(GameObject.Find("Keep"));
		Assert.NotNull(GameObject.Find("Music"));
		Assert.Null(GameObject.Find("Url"));
		// A new Quit object is made because the first one was destroyed by the scene load.
		// Quitting resets MenuTempLoadCount to 0.
		Scenes.Obj("Quit").AddComponent<QuitApplicationOnMouse>().gameObject.SendMessage("OnMouseDown");
		Assert.True(Application.isQuitting);
		Assert.Equal(0, PlayerPrefs.GetInt("MenuTempLoadCount"));
	}

	[Fact]
	public void LoadLevelImmediatelyLoadsOnStartAndClearDeathsClearsEveryCount()
	{
		PlayerPrefs.SetInt("Player1Deaths", 4);
		PlayerPrefs.SetInt("Player2Deaths", 2);
		Build(() =>
		{
			foreach (int id in new[] { 1, 2 })
			{
				var health = Scenes.Obj("Health" + id).AddComponent<PlayerHealth>();
				health.enabled = false;
				health.OpponentID = id;
			}
			Scenes.Obj("Clear").AddComponent<ClearDeaths>();
		});
		// Clearing resets the stored death count of each player to 0, and it works again on a
		// second click.
		GameObject.Find("Clear").SendMessage("OnMouseDown");
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Deaths"));
		Assert.Equal(0, PlayerPrefs.GetInt("Player2Deaths"));
		PlayerPrefs.SetInt("Player1Deaths", 1);
		GameObject.Find("Clear").SendMessage("OnMouseDown");
		Assert.Equal(0, PlayerPrefs.GetInt("Player1Deaths"));
		// Added after the scene was built, this object loads its level on the next frame without
		// any click.
		Scenes.Obj("Next").AddComponent<LoadLevelImmediately>().Level = "PreHome";
		Engine.Frame();
		Assert.Equal("PreHome", Application.loadedLevelName);
	}

	static Texture2D Texture(params Color[] pixels)
	{
		// Makes a one-pixel-high texture with one pixel per given colour.
		var texture = new Texture2D(pixels.Length, 1, TextureFormat.ARGB32, false);
		texture.SetPixels(pixels);
		return texture;
	}

	[Fact]
	public void AlphaAssignWritesAPngWithTheGreyOfTheAlphaTexture()
	{
		Build(() =>
		{
			var assign = Scenes.Obj("Assign").AddComponent<TextureAlphaAssign>();
			assign.MainTexture = Texture(Color.red, Color.green);
			assign.TextureAlpha = Texture(Color.white, new Color(0.5f, 0.5f, 0.5f));
		});
		// The result is written as Texture.png in the folder above the data path.
		string path = Application.dataPath + "/../Texture.png";
		Color[] pixels = new WWW("file://" + path).texture.GetPixels();
		Assert.Equal(2, pixels.Length);
		// White in the alpha map gives full alpha, and grey 0.5 gives alpha 0.5, while the colour
		// channels come from the main texture.
		Assert.Equal(new Color(1, 0, 0, 1), pixels[0]);
		Assert.Equal(0, pixels[1].r);
		Assert.Equal(1, pixels[1].g);
		Assert.Equal(0.5f, pixels[1].a, 2);
	}

	[Fact]
	public void AlphaAssignRefusesTexturesOfDifferentSizes()
	{
		string log = Log(() => Build(() =>
		{
			var assign = Scenes.Obj("Assign").AddComponent<TextureAlphaAssign>();
			assign.MainTexture = Texture(Color.red, Color.green);
			assign.TextureAlpha = Texture(Color.white);
		}));
		// With textures of different sizes it logs the mismatch and writes no file.
		Assert.Contains("Texture sizes mismatch!", log);
		Assert.False(File.Exists(Application.dataPath + "/../Texture.png"));
	}
}
