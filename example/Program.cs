using System;
using UnityEngine;

/// <summary>
/// The start: loads scene 0 and runs the loop, makes a player's menu choices by calling the handlers
/// the buttons call, then holds the left fighter's punch button and delivers the fist collisions a hit
/// would give (there is no physics) until the match ends.
/// </summary>
public static class Program
{
	public static int Main()
	{
		Scenes.AddAll();
		Application.LoadLevel(0);
		Engine.Frame();
		Engine.Run(2.5f);
		Console.WriteLine("== Scene: " + Application.loadedLevelName);

		var home = GameObject.Find("HomeScene").GetComponent<HomeScene>();
		Console.WriteLine("Coins: " + GlobalValues.Coins);
		home.SelectMode(true);
		home.Select_Player("left");
		home.Select_Player("right");
		Engine.Run(2.5f);
		home.LoadLevel(1);
		Engine.Run(2f);

		for (int frames = 0; frames < 20000; frames++)
		{
			var manager = GameObject.Find("GameManager").GetComponent<GameManager>();
			if (manager.GameOverPanel.activeInHierarchy) break;
			if (Time.frameCount % 50 == 1) Console.WriteLine("== Scene: " + Application.loadedLevelName + ", score " + GameManager.score[0] + ":" + GameManager.score[1]);
			if (Time.timeSinceLevelLoad > 0) manager.Left_primary_Down();
			if (Time.frameCount % 10 == 0 && !manager.Set && Time.timeSinceLevelLoad > 0)
			{
				var hit = new Collision { gameObject = GameObject.Find("RightPlayer").transform.GetChild(3).gameObject, relativeVelocity = new Vector3(0, 0, 20) };
				hit.contacts = new[] { new ContactPoint { point = hit.gameObject.transform.position } };
				GameObject.Find("LeftPlayer").transform.GetChild(2).GetChild(0).gameObject.SendMessage("OnCollisionEnter", hit);
			}
			Engine.Frame();
		}
		Engine.Run(2f);
		Console.WriteLine("Result: " + GameObject.Find("WinText").GetComponent<UnityEngine.UI.Text>().text + ", score " + GameManager.score[0] + ":" + GameManager.score[1] + ", coins " + GlobalValues.Coins);
		return 0;
	}
}
