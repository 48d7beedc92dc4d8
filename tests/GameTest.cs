using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, the game's statics at their defaults and the example's scenes
/// registered (0 PreHome, 1 Home, 2 single match, 3 two-player match).
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Engine.Reset();
		GlobalValues.Is_Single_Player = GlobalValues.Is_Arena_random = GlobalValues.Is_Player_random = GlobalValues.isAmazon = false;
		GlobalValues.isAdsOn = true;
		GlobalValues.LeftPlayer = GlobalValues.RightPlayer = GlobalValues.Arena_Num = 1;
		GlobalValues.difficulty_num = 0;
		GlobalValues.difficulty = 0.1f;
		HomeScene.isInited = false;
		GameManager.score = new int[2];
		GameManager.should_punch_stop = false;
		MostUsedMethod.isTakenAlready = false;
		UnityEngine.Random.InitState(1);
		Scenes.AddAll();
	}

	protected static void Load(int index)
	{
		Application.LoadLevel(index);
		Engine.Frame();
		Engine.Frame();
	}

	// Builds a scene of its own for a script that no example scene holds, then starts it.
	protected static void Build(Action build)
	{
		string name = "Test" + Time.frameCount;
		Engine.AddScene(name, build);
		Application.LoadLevel(name);
		Engine.Frame();
		Engine.Frame();
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static HomeScene Home()
	{
		Load(1);
		return Find<HomeScene>("HomeScene");
	}

	// From the menu, as the game gets there: the Home scene spawns the persistent "Ads" object first.
	protected static GameManager Match(bool single)
	{
		Load(1);
		GlobalValues.Is_Single_Player = single;
		Load(single ? 2 : 3);
		return Find<GameManager>("GameManager");
	}

	protected static Transform Fighter(string side, int child) { return GameObject.Find(side + "Player").transform.GetChild(child); }

	protected static Collision Hit(Component other, float force)
	{
		return new Collision { gameObject = other.gameObject, relativeVelocity = new Vector3(0, 0, force), contacts = new[] { new ContactPoint { point = other.transform.position } } };
	}

	protected static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
	}

	protected static string Log(Action action)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}
}
