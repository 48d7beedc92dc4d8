/*
 * Tests whole matches of the fighting game, from the menu through rounds, game over, ads and
 * effects. Most tests reach a match through the base class's Match or Load helpers and drive it
 * with single frames, held keys and timed runs, then check fighters, bars, scores and panels.
 * GameManager.score is static and survives scene reloads, so tests that need a score set it before
 * loading the match. Scripts that no example scene holds get a small scene built through Build.
 * Fighters are reached by child index: 2 holds the fist, 3 is the chest, 4 carries health and AI,
 * and 5 carries Balance.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>
	/// Child 4 of a fighter carries its PlayerHealth. The AI tests find their AI component on the
	/// same child.
	/// </summary>
	static PlayerHealth Health(string side) { return Fighter(side, 4).GetComponent<PlayerHealth>(); }
	/// <summary>
	/// Controls sits on the fighter's root object, not on a child.
	/// </summary>
	static Controls Controls(string side) { return GameObject.Find(side + "Player").GetComponent<Controls>(); }

	[Fact]
	public void TheStartPlaysFromTheSplashToASinglePlayerWin()
	{
		// Clears the scenes the constructor registered, so Program.Main starts from an empty
		// engine.
		Engine.Reset();
		// Main is expected to play from the splash to the end of a single-player game and return
		// 0. The player must finish 3:0 with 50 coins.
		Assert.Equal(0, Program.Main());
		Assert.Equal("You Won!", Find<Text>("WinText").text);
		Assert.Equal(new[] { 3, 0 }, GameManager.score);
		Assert.Equal(50, GlobalValues.Coins);
	}

	[Fact]
	public void SetupPlacesArenaAndFightersFacingEachOtherWithTheAiOnTheRight()
	{
		// The arena number must be set before the match loads, because setup reads it there. Arena
		// 2 should also switch the skybox.
		GlobalValues.Arena_Num = 2;
		Match(true);
		GameObject arena = GameObject.Find("Arena2");
		Assert.Equal("BlackSky", RenderSettings.skybox.name);
		Transform left = GameObject.Find("LeftPlayer").transform, right = GameObject.Find("RightPlayer").transform;
		// Arena children 1 and 2 act as the spawn points for the left and right fighters.
		Assert.Equal(arena.transform.GetChild(1).position, left.position);
		Assert.Equal(arena.transform.GetChild(2).position, right.position);
		// The right fighter is turned 180 degrees so the two fighters face each other.
		Assert.Equal(180, right.eulerAngles.y, 3);
		Assert.Equal("Player1", left.GetChild(3).tag);
		Assert.Equal(9, right.GetChild(2).GetChild(1).gameObject.layer);
		Assert.True(right.GetChild(4).GetComponent<AI>().enabled);
		Assert.False(left.GetChild(4).GetComponent<AI>().enabled);
		Assert.Equal("Wins 0", Find<Text>("RedWins").text);
	}

	[Fact]
	public void TwoPlayerMatchHasNoAiAndRandomPicksComeFromThePools()
	{
		// The random flags are set before Home loads. The pools are narrowed to one entry after
		// Home is up, so the match's random picks are forced: arena 3, and character 4 on both
		// sides.
		GlobalValues.Is_Arena_random = GlobalValues.Is_Player_random = true;
		Load(1);
		GlobalValues.Random_Arena.Clear();
		GlobalValues.Random_Arena.Add(3);
		GlobalValues.Random_Characters.Clear();
		GlobalValues.Random_Characters.Add(4);
		Load(3);
		Assert.NotNull(GameObject.Find("Arena3"));
		Assert.Equal(4, GlobalValues.LeftPlayer);
		Assert.Equal(4, GlobalValues.RightPlayer);
		// Random fighters in a two-player match still get no AI.
		Assert.False(Fighter("Right", 4).GetComponent<AI>().enabled);
	}

	[Fact]
	public void KeysStepTheFeetAlternatelyAndPushWhileStanding()
	{
		Match(false);
		var c = Controls("Left");
		c.ForwardsKey = KeyCode.D;
		// Lets the fighters settle for 0.2 s before the first step.
		Engine.Run(0.2f);
		Input.SetKey(KeyCode.D, true);
		Engine.Frame();
		// The first frame with the key held steps the left foot. Its spring opens to 4, the other
		// drops to 0, the foot gets 750 forward along z, and the chest is pushed back along
		// negative z.
		Assert.Equal(4, c.leftSpring.maxDistance);
		Assert.Equal(0, c.rightSpring.maxDistance);
		Assert.Equal(750, c.leftFoot.GetComponent<ConstantForce>().force.z);
		Assert.True(c.Chest.addedForce.z < 0);
		// After another 0.2 s with the key still held, the roles swap to the right foot.
		Engine.Run(0.2f);
		Assert.Equal(4, c.rightSpring.maxDistance);
		Assert.Equal(0, c.leftSpring.maxDistance);
		Assert.Equal(750, c.rightFoot.GetComponent<ConstantForce>().force.z);
		Input.SetKey(KeyCode.D, false);
		Engine.Frame();
		Assert.Equal(0, c.rightFoot.GetComponent<ConstantForce>().force.z);

		// Raising the legs five units means the fighter is no longer standing. A direct Backwards
		// call must then leave the chest force unchanged.
		Fighter("Left", 5).position += new Vector3(0, 5, 0);
		Engine.Frame();
		Vector3 pushed = c.Chest.addedForce;
		c.Backwards();
		Assert.Equal(pushed, c.Chest.addedForce);
	}

	[Fact]
	public void PunchDrivesTheArmsUntilTheBudgetIsSpentAndReleaseResets()
	{
		Match(false);
		var c = Controls("Left");
		var hinge = c.Primary.GetComponent<HingeJoint>();
		c.PrimaryActionKey = KeyCode.F;
		Input.SetKey(KeyCode.F, true);
		Engine.Frame();
		// One frame of the punch sets the hinge motor to 300 and spends 0.08 of the action budget.
		// It also pushes the two arm bodies with opposite x forces.
		Assert.Equal(300, hinge.motor.targetVelocity);
		Assert.Equal(0.08f, c.ActionLimiter, 4);
		Assert.True(c.Primary.addedForce.x > 0);
		Assert.Equal(-c.Primary.addedForce.x, c.Primary2.addedForce.x, 3);
		// After 0.3 s held, the budget is spent and the motor swings back at -500.
		Engine.Run(0.3f);
		Assert.Equal(-500, hinge.motor.targetVelocity);
		Input.SetKey(KeyCode.F, false);
		Engine.Frame();
		// Releasing the key returns the budget to 0.
		Assert.Equal(0, c.ActionLimiter);
	}

	[Fact]
	public void ButtonHandlersMirrorTheLeftPlayerAndStopWithTheRound()
	{
		var manager = Match(false);
		Engine.Run(0.2f);
		// The on-screen button handlers drive both fighters. The right side's spring is expected
		// to land at 3, against 4 on the left.
		manager.Left_GoBack_Down();
		manager.Right_GoBack_Down();
		Engine.Frame();
		Assert.Equal(4, Controls("Left").leftSpring.minDistance);
		Assert.Equal(3, Controls("Right").leftSpring.minDistance);
		manager.Left_GoBack_Up();
		// Once should_punch_stop is set, the right side's springs stay where they were, and a
		// primary press no longer starts an action.
		GameManager.should_punch_stop = true;
		Engine.Frame();
		Engine.Run(0.3f);
		Assert.Equal(3, Controls("Right").leftSpring.minDistance);
		Assert.Equal(0, Controls("Right").rightSpring.minDistance);
		manager.Left_primary_Down();
		Engine.Frame();
		Assert.Equal(0, Controls("Left").ActionLimiter);
	}

	[Fact]
	public void BalanceKeepsUprightSavesForcesWhenDownAndTearsDownWhenLetGo()
	{
		var manager = Match(false);
		var legs = Fighter("Left", 5).GetComponent<Balance>();
		var chest = legs.Chest.GetComponent<Rigidbody>();
		// The chest is frozen so that only Balance changes it. Forced[0] gets a known force of
		// (0,7,0) to see whether it is saved and restored.
		chest.constraints = RigidbodyConstraints.FreezeAll;
		legs.Forced[0].force = new Vector3(0, 7, 0);
		// With the chest 0.5 ahead of the legs, the upright correction comes out as 0.5 on the
		// torque's x axis.
		legs.Chest.position += new Vector3(0, 0, 0.5f);
		Engine.Frame();
		Assert.True(legs.IsStanding);
		Assert.Equal(0.5f, legs.Controller.relativeTorque.x, 3);

		// Lifted five units, the legs count as flying. The forces are zeroed and the chest
		// constraints released, and lowering the legs puts the saved values back.
		legs.transform.position += new Vector3(0, 5, 0);
		Engine.Frame();
		Assert.True(legs.IsFlying);
		Assert.Equal(Vector3.zero, legs.Forced[0].force);
		Assert.Equal(RigidbodyConstraints.None, chest.constraints);
		legs.transform.position -= new Vector3(0, 5, 0);
		Engine.Frame();
		Assert.False(legs.IsFlying);
		Assert.Equal(new Vector3(0, 7, 0), legs.Forced[0].force);
		Assert.Equal(RigidbodyConstraints.FreezeAll, chest.constraints);

		// Letting go tears the fighter down: legs inactive, controls off, health 0 and springs
		// removed. About one second later the other side, Blue, scores.
		legs.IsHolding = false;
		Engine.Frame();
		Assert.False(legs.gameObject.activeSelf);
		Assert.False(legs.Control.enabled);
		Assert.Equal(0, legs.Health.Health);
		Assert.True(legs.Springed[0] == null);
		Engine.Run(1.1f);
		Assert.Equal("Blue Scored", manager.WinText.text);
	}

	[Fact]
	public void HealthFillsTheBarAndAKnockOutReportsTheWinOneSecondLater()
	{
		// A stored Player2Deaths count of 3 is expected to show up as the left fighter's Deaths.
		PlayerPrefs.SetInt("Player2Deaths", 3);
		Match(false);
		Assert.Equal(3, Health("Left").Deaths);
		// Health 50 is expected to fill the right bar to 0.4.
		Health("Right").Health = 50;
		Engine.Frame();
		Assert.Equal(0.4f, Find<Image>("Right").fillAmount, 4);
		// A knockout stops punches, empties the bar and releases the legs. The point for Red,
		// score[0], lands between 0.9 s and 1.1 s later.
		Health("Right").Health = 0;
		Engine.Frame();
		Assert.True(GameManager.should_punch_stop);
		Assert.Equal(0, Find<Image>("Right").fillAmount);
		Assert.False(Fighter("Right", 5).GetComponent<Balance>().IsHolding);
		Engine.Run(0.9f);
		Assert.Equal(0, GameManager.score[0]);
		Engine.Run(0.2f);
		Assert.Equal(1, GameManager.score[0]);
		Assert.Equal("Wins 1", Find<Text>("RedWins").text);
	}

	[Fact]
	public void RoundsReloadWithTheScoreUntilOneSideHasThree()
	{
		var manager = Match(false);
		// A win shows "Blue Scored" and halves the time scale. A second Win in the same round must
		// not add a second point.
		manager.Win(1, false);
		Assert.Equal("Blue Scored", manager.WinText.text);
		Assert.Equal(0.5f, Time.timeScale);
		manager.Win(1, false);
		Assert.Equal(1, GameManager.score[1]);
		// After 2.1 s the round reloads with a new manager, normal time, and the score carried
		// over to the labels.
		Engine.Run(2.1f);
		Assert.NotSame(manager, Find<GameManager>("GameManager"));
		Assert.Equal(1, Time.timeScale);
		manager = Find<GameManager>("GameManager");
		Assert.Equal("Wins 1", manager.wins[1].text);

		// Red's third point ends the game instead of reloading. The game-over panel appears
		// between 1.9 s and 2.1 s, and level 3 stays loaded.
		GameManager.score[0] = 2;
		manager.Win(0, false);
		Assert.Equal("Red Won!", manager.WinText.text);
		Engine.Run(1.9f);
		Assert.False(manager.GameOverPanel.activeSelf);
		Engine.Run(0.2f);
		Assert.True(manager.GameOverPanel.activeSelf);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void AFullScreenAdShowsEverySecondRound()
	{
		var manager = Match(false);
		// No ad follows the first round. The win in the second round shows one and stores showad
		// as 1.
		manager.Win(0, false);
		Assert.Equal(0, Advertisement.shown);
		Engine.Run(2.1f);
		Find<GameManager>("GameManager").Win(1, false);
		Assert.Equal(1, Advertisement.shown);
		Assert.Equal(1, PlayerPrefs.GetInt("showad"));
	}

	[Fact]
	public void SinglePlayerWinPaysFiftyCoinsAndALossOffersAnExtraChance()
	{
		var manager = Match(true);
		// Score 2 plus this win makes 3 for the player. The 50-coin reward arrives with the
		// game-over panel.
		GameManager.score[0] = 2;
		manager.Win(0, false);
		Assert.Equal("You Won!", manager.WinText.text);
		Engine.Run(2.1f);
		Assert.Equal(50, GlobalValues.Coins);
		Assert.True(manager.GameOverPanel.activeSelf);

		// The score is set before the match loads, so this match starts at 0:2. The AI's third
		// point opens the extra-chance panel after about a second, without game over and without
		// paying coins.
		GameManager.score = new[] { 0, 2 };
		manager = Match(true);
		manager.Win(1, false);
		Assert.Equal("You Lost!", manager.WinText.text);
		Engine.Run(1.1f);
		Assert.True(manager.Need_Chance_Panel.activeSelf);
		Assert.False(manager.GameOverPanel.activeSelf);
		Assert.Equal(50, GlobalValues.Coins);
	}

	// A single-player match lost 0:3, with the extra-chance panel up.
	static GameManager LostWithChanceOffered()
	{
		// Leaves the caller a lost match at 0:3, with the extra-chance panel showing.
		GameManager.score = new[] { 0, 2 };
		var manager = Match(true);
		manager.Win(1, false);
		Engine.Run(1.1f);
		return manager;
	}

	[Fact]
	public void WatchingAnAdTakesBackTheOpponentsPointAndReplaysTheRound()
	{
		var manager = LostWithChanceOffered();
		// With an ad available, accepting takes the opponent back from 3 to 2. The round reloads
		// within 1.6 s.
		manager.Need_chance_Yes();
		Engine.Run(1.6f);
		Assert.Equal(2, GameManager.score[1]);
		Assert.NotSame(manager, Find<GameManager>("GameManager"));
	}

	[Fact]
	public void WithoutAnAdOrWhenDeclinedTheChanceEndsInGameOver()
	{
		var manager = LostWithChanceOffered();
		// With no ad ready, accepting shows a message inside the panel. After about a second the
		// panel gives way to game over, and the opponent keeps 3.
		Advertisement.ready = false;
		manager.Need_chance_Yes();
		Assert.True(manager.Need_Chance_Panel.transform.GetChild(0).GetChild(0).gameObject.activeSelf);
		Engine.Run(1.1f);
		Assert.False(manager.Need_Chance_Panel.activeSelf);
		Assert.True(manager.GameOverPanel.activeSelf);
		Assert.Equal(3, GameManager.score[1]);

		manager.GameOverPanel.SetActive(false);
		manager.ShowNeedChancePanel();
		// Declining goes straight from the chance panel to game over.
		manager.Need_chance_No();
		Assert.False(manager.Need_Chance_Panel.activeSelf);
		Assert.True(manager.GameOverPanel.activeSelf);
	}

	[Fact]
	public void PauseMenuPausesWithAnAdAndItsButtonsResumeResetOrGoHome()
	{
		var manager = Match(false);
		// Escape pauses the game at time scale 0 and shows one ad.
		Key(KeyCode.Escape);
		Assert.True(manager.PausePanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Advertisement.shown);
		manager.ContinueGame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(manager.PausePanel.activeSelf);
		manager.ShowPausePanel();
		// HideMe on the pause panel resumes time just as ContinueGame does.
		manager.HideMe(manager.PausePanel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(manager.PausePanel.activeSelf);
		// Share is checked only by the text it writes to the console, which Log captures.
		Assert.Contains("OnShareCalled", Log(manager.ShareMethod));

		GameManager.score = new[] { 2, 1 };
		// Reset clears both scores and reloads the match within 0.2 s.
		manager.ResetGame();
		Engine.Run(0.2f);
		Assert.Equal(new[] { 0, 0 }, GameManager.score);
		Assert.NotSame(manager, Find<GameManager>("GameManager"));
		GameManager.score[0] = 1;
		// Going home clears the score and loads the Home scene. By then the ad count has reached
		// three.
		Find<GameManager>("GameManager").GoHome();
		Engine.Frame();
		Assert.Equal("Home", Application.loadedLevelName);
		Assert.Equal(0, GameManager.score[0]);
		Assert.Equal(3, Advertisement.shown);
	}

	[Fact]
	public void AiWalksInThenPunchesOnItsCycleAndIdlesOnceTheOpponentIsDown()
	{
		Match(true);
		var ai = Fighter("Right", 4).GetComponent<AI>();
		// On its first frame the AI walks in, pushing its chest toward the left fighter along
		// negative z.
		Engine.Frame();
		Assert.True(Controls("Right").Chest.addedForce.z < 0);
		// Moves the AI's chest to one unit in z from the opponent's chest.
		Vector3 near = Fighter("Left", 3).position + new Vector3(0, 0, 1) - Fighter("Right", 3).position;
		Fighter("Right", 3).position += near;
		Engine.Run(0.3f);
		// With only the chest moved, the cycle sits at 1.5 and no punch starts. Moving child 2
		// close as well starts one within 0.04 s.
		Assert.Equal(1.5f, ai.HitCycle, 3);
		Assert.Equal(0, Controls("Right").ActionLimiter);
		Fighter("Right", 2).position += near;
		Engine.Run(0.04f);
		Assert.True(Controls("Right").ActionLimiter > 0);
		Engine.Run(0.8f);
		Assert.True(ai.HitCycle < 1);
		// Once the opponent's health is 0, the hit cycle stops counting down.
		Health("Left").Health = 0;
		Engine.Frame();
		float cycle = ai.HitCycle;
		Engine.Run(0.2f);
		Assert.Equal(cycle, ai.HitCycle);
	}

	[Fact]
	public void FistsDamageByHalfTheForceAndHardHitsSoundAndBleed()
	{
		Match(false);
		var fist = Fighter("Left", 2).GetChild(0).gameObject;
		Transform chest = Fighter("Right", 3);
		// A hit with force 2 does nothing, and a hit on the fist's own chest is ignored even at
		// force 20. Force 10 deals half its force, 100 down to 95, and plays clip 2 at volume 2.
		fist.SendMessage("OnCollisionEnter", Hit(chest, 2));
		fist.SendMessage("OnCollisionEnter", Hit(Fighter("Left", 3), 20));
		Assert.Equal(100, Health("Right").Health);
		Assert.Equal(100, Health("Left").Health);
		fist.SendMessage("OnCollisionEnter", Hit(chest, 10));
		Assert.Equal(95, Health("Right").Health);
		var effects = SoundManager.current.GetComponents<AudioSource>()[1];
		Assert.Same(SoundManager.current.AudioFiles[2], effects.clip);
		Assert.Equal(2, effects.volume);
		Assert.Equal(0, chest.childCount);
		// Force 20 raises the volume to 4 and adds a bleeding emitter under the chest with
		// maxEmission 5.
		fist.SendMessage("OnCollisionEnter", Hit(chest, 20));
		Assert.Equal(5, chest.GetChild(0).GetComponent<ParticleEmitter>().maxEmission);
		Assert.Equal(4, effects.volume);
	}

	[Fact]
	public void ImpactsRedden()
	{
		Build(() =>
		{
			var limb = Scenes.Obj("Limb");
			// The limb starts at (0.2, 0.8, 0.8) so the reddening can be measured against that
			// colour.
			limb.AddComponent<MeshRenderer>().material.color = new Color(0.2f, 0.8f, 0.8f);
			limb.AddComponent<DamageVisualisation>();
		});
		var material = Find<Renderer>("Limb").material;
		// An impact of 4 leaves the colour alone. An impact of 15 shifts 0.5 from green to red,
		// giving 0.7 and 0.3, and the colour is back after 0.26 s.
		GameObject.Find("Limb").SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 4, 0) });
		Assert.Equal(0.2f, material.color.r, 3);
		GameObject.Find("Limb").SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 15, 0) });
		Assert.Equal(0.7f, material.color.r, 3);
		Assert.Equal(0.3f, material.color.g, 3);
		Engine.Run(0.26f);
		Assert.Equal(0.2f, material.color.r, 1);
		Assert.Equal(0.8f, material.color.g, 1);
	}

	[Fact]
	public void RingOutZeroesTheFirstFighterAFoulCountsOnceAndLosingTheHingeDropsTheLegs()
	{
		var manager = Match(false);
		// These objects are added after the match has loaded. The two frames that follow let them
		// start.
		var ring = Scenes.Obj("RingOut");
		ring.AddComponent<BoxCollider>();
		ring.AddComponent<ReduceHealthToZero>();
		var foul = Scenes.Obj("Foul").AddComponent<Foul>();
		foul.Manager = manager;
		var joint = Scenes.Obj("Knee");
		joint.AddComponent<HingeJoint>();
		joint.AddComponent<CriticalDamage>().Legs = Fighter("Left", 5).GetComponent<Balance>();
		// With the right legs 2.5 behind the left, a foul is flagged, and it counts only once over
		// two frames.
		Fighter("Right", 5).position = Fighter("Left", 5).position - new Vector3(0, 0, 2.5f);
		Engine.Frame();
		Engine.Frame();
		Assert.True(foul.IsFoul);
		Assert.Equal(1, manager.Gets);

		// Contact with the ring-out zeroes the right fighter's health and disables the collider.
		ring.SendMessage("OnCollisionEnter", Hit(Fighter("Right", 3), 1));
		Assert.Equal(0, Health("Right").Health);
		Assert.False(ring.GetComponent<BoxCollider>().enabled);

		// Removing the knee hinge marks the joint damaged and releases the left fighter's legs.
		Object.Destroy(joint.GetComponent<HingeJoint>());
		Engine.Frame();
		Assert.True(joint.GetComponent<CriticalDamage>().Damaged);
		Assert.False(Fighter("Left", 5).GetComponent<Balance>().IsHolding);
	}

	[Fact]
	public void BloodFlowsOnceTheJointIsGoneAndMarksFadeSplashAndDie()
	{
		Build(() =>
		{
			// Blood marks are parented under the object tagged ParticleCollector.
			Scenes.Obj("ParticleCollector").tag = "ParticleCollector";
			var source = Scenes.Obj("Source");
			source.AddComponent<ParticleAnimator>();
			source.AddComponent<ParticleEmitter>().particles = new[] { new Particle { position = new Vector3(1, 5, 2) } };
			var control = source.AddComponent<BloodControl>();
			control.BloodSource = source.GetComponent<ParticleEmitter>();
			control.joint = source.AddComponent<HingeJoint>();
			var mark = Scenes.Obj("Mark");
			mark.AddComponent<MeshRenderer>().material.SetColor("_EmisColor", new Color(0, 0, 0, 1));
			mark.AddComponent<BloodFade>();
			Engine.MakePrefab(mark);
			Scenes.Obj("Floor").AddComponent<BloodMark>().Prefab = mark;
		});
		var emitter = Find<ParticleEmitter>("Source");
		// While the joint exists, the source emits nothing and falls under gravity. About a second
		// after the joint is removed, it emits at 400.
		Engine.Run(1f);
		Assert.Equal(0, emitter.maxEmission);
		Assert.Equal(Physics.gravity, emitter.GetComponent<ParticleAnimator>().force);
		Object.Destroy(emitter.GetComponent<HingeJoint>());
		Engine.Run(1.1f);
		Assert.Equal(400, emitter.maxEmission);

		// A hundred particle hits make only 1 to 15 marks. The first lies at the particle's x and
		// z at height 0.12, and all have faded and gone within 8 s.
		for (int i = 0; i < 100; i++) GameObject.Find("Floor").SendMessage("OnParticleCollision", emitter.gameObject);
		var marks = GameObject.Find("ParticleCollector").transform;
		Assert.InRange(marks.childCount, 1, 15);
		Transform first = marks.GetChild(0);
		Assert.Equal(new Vector3(1, 0.12f, 2), first.position);
		Assert.InRange(first.localScale.x, 0.1f, 0.143f);
		Engine.Run(8f);
		Assert.Equal(0, marks.childCount);
	}

	[Fact]
	public void FxSplashHidesItsMeshPlaysTheSplashAndGoesAfterTwoSeconds()
	{
		Build(() =>
		{
			var fx = Scenes.Obj("Fx");
			fx.AddComponent<Rigidbody>();
			fx.AddComponent<MeshRenderer>();
			var splash = fx.AddComponent<FxSplash>();
			splash.Ps_Splash = Scenes.Obj("Splash", fx.transform).AddComponent<ParticleSystem>();
			splash.Ps_Trail = Scenes.Obj("Trail", fx.transform).AddComponent<ParticleSystem>();
			splash.Ps_Trail.Play();
		});
		var fx = Find<FxSplash>("Fx");
		// Any collision hides the mesh, plays the splash and stops the trail. The object is
		// destroyed between 1.9 s and 2.1 s later.
		fx.gameObject.SendMessage("OnCollisionEnter", new Collision());
		Assert.False(fx.GetComponent<MeshRenderer>().enabled);
		Assert.True(fx.Ps_Splash.isPlaying);
		Assert.False(fx.Ps_Trail.isPlaying);
		Engine.Run(1.9f);
		Assert.NotNull(GameObject.Find("Fx"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Fx"));
	}
}
