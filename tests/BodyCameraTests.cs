/*
 * xUnit tests for the replay recorders, the body helpers and the camera, touch and mouse controls.
 * Each test builds its objects through Build, or through Match for the button test, and then
 * drives them frame by frame. It sets Input.mousePosition, keys, axes, touches or
 * SystemInfo.deviceType, then calls Engine.Frame for one frame or Engine.Run for a span of
 * seconds. Components are read back through Find and GameObject.Find. Within a test, each step
 * builds on the state the earlier steps left, so reordering steps changes what later asserts see.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BodyCameraTests : GameTest
{
	/// <summary>
	/// Moves the body one unit along x per frame for 24 frames and expects one recording per third
	/// frame, 24 / 3 = 8. A further 0.2 seconds should let the 0.6-second timeout switch the
	/// recorder to Play, and a click should switch it back to Record.
	/// </summary>
	[Fact]
	public void ReplayRecordsEveryThirdStepAndPlaysTheObjectBackOnTimeout()
	{
		Build(() =>
		{
			var recorder = Scenes.Obj("Body").AddComponent<ReplayRecorder>();
			recorder.Switcher = Scenes.Obj("Switch").AddComponent<ReplaySwitcher>();
			recorder.Switcher.Timed = true;
			recorder.Switcher.TimeOut = 0.6f;
			var counter = Scenes.Obj("Counter");
			counter.AddComponent<GUIText>();
			counter.AddComponent<ReplayTimeReader>().Target = recorder;
		});
		var rec = Find<ReplayRecorder>("Body");
		// A baseline, so the assert below counts only positions added by the 24 steps, whatever
		// Build itself recorded.
		int before = rec.RecordedPositions.Count;
		for (int i = 1; i <= 24; i++)
		{
			rec.transform.position = new Vector3(i, 0, 0);
			Engine.Frame();
		}
		Assert.Equal(before + 8, rec.RecordedPositions.Count);
		Assert.Equal("10", Find<GUIText>("Counter").text);
		Engine.Run(0.2f);
		Assert.Equal(RecordEnum.Play, rec.Act);
		// The last step left the body at x 24, so an x below 20 shows playback has moved it back
		// to an earlier recorded position.
		Assert.True(rec.transform.position.x < 20);
		// During playback the counter is expected to show ArrayCounter with no decimals.
		Assert.Equal(rec.ArrayCounter.ToString("0"), Find<GUIText>("Counter").text);
		// With Timed off, only the simulated click is left to move the recorder out of Play.
		rec.Switcher.Timed = false;
		rec.Switcher.gameObject.SendMessage("OnMouseDown");
		Engine.Frame();
		Assert.Equal(RecordEnum.Record, rec.Act);
	}

	/// <summary>
	/// Records health and blood for 0.4 seconds in two halves, with maxEmission raised to 7 between
	/// them. Clicking both objects then starts replay, which is checked at its first frame and
	/// again 0.16 seconds in.
	/// </summary>
	[Fact]
	public void HealthAndBloodRecordersReplayTheBarAndTheBloodOnset()
	{
		Build(() =>
		{
			var bar = Scenes.Obj("Bar");
			var health = bar.AddComponent<PlayerHealth>();
			health.enabled = false;
			health.GuiFiller = bar.AddComponent<Image>();
			health.FillerStartingWidth = 0.8f;
			var recorder = bar.AddComponent<HealthRecorder>();
			recorder.Health = health;
			recorder.Switcher = bar.AddComponent<HealthRecordSwitcher>();
			var blood = Scenes.Obj("Blood");
			blood.AddComponent<ParticleAnimator>();
			blood.AddComponent<ParticleEmitter>();
			blood.AddComponent<BloodRecorder>().ReplaySwitcher = blood.AddComponent<BloodRecordSwitcher>();
		});
		var health = Find<PlayerHealth>("Bar");
		var emitter = Find<ParticleEmitter>("Blood");
		health.Health = 50;
		Engine.Run(0.2f);
		emitter.maxEmission = 7;
		Engine.Run(0.2f);
		Assert.Equal(6f, Find<BloodRecorder>("Blood").BreakTime);
		Assert.InRange(Find<HealthRecorder>("Bar").RecordedHealth.Count, 6, 7);

		health.gameObject.SendMessage("OnMouseDown");
		emitter.gameObject.SendMessage("OnMouseDown");
		Engine.Frame();
		// Straight after the click, emission is back at 0 and the bar shows 0.88. By 0.16 seconds
		// later, emission has returned to 7 and the bar has dropped to 0.4 to 0.5.
		Assert.Equal(0, emitter.maxEmission);
		Assert.Equal(0.88f, health.GuiFiller.fillAmount, 3);
		Engine.Run(0.16f);
		Assert.Equal(7, emitter.maxEmission);
		Assert.InRange(health.GuiFiller.fillAmount, 0.4f, 0.5f);
	}

	[Fact]
	public void BodiesSpringStabiliseLookKeepOffsetsAndFollowTheMiddle()
	{
		Build(() =>
		{
			var foot = Scenes.Obj("Foot");
			var ground = foot.AddComponent<GroundCheck>();
			ground.groundTag = "Ground";
			ground.mySpring = foot.AddComponent<SpringJoint>();
			foot.AddComponent<Rigidbody>();
			foot.AddComponent<PlayerStability>().presentCoefficient = 2;
			foot.GetComponent<PlayerStability>().pastCoefficient = 1;
			Scenes.Obj("Floor").tag = "Ground";
			var sphere = Scenes.Obj("Sphere");
			sphere.transform.position = new Vector3(0, 0, 10);
			Scenes.Obj("Head").AddComponent<Lookat>().sphere = sphere;
			var parent = Scenes.Obj("Parent");
			parent.transform.localScale = new Vector3(2, 3, 1);
			Scenes.Obj("Badge", parent.transform).transform.localPosition = new Vector3(1, 1, 1);
			GameObject.Find("Badge").AddComponent<KeepLocalPos>();
			var middle = Scenes.Obj("Middle").AddComponent<MiddlePosition>();
			middle.Targets = new[] { parent.transform, Scenes.Obj("Far").transform };
			middle.Targets[1].position = new Vector3(6, 0, 0);
			middle.SmoothTime = 0.01f;
		});
		// Read straight after Build, before the test runs any frame of its own.
		Assert.Equal(2, Find<MiddlePosition>("Middle").Position.x, 3);
		var ground = Find<GroundCheck>("Foot");
		int events = 0;
		ground.groundEvent += () => events++;
		// Collisions are delivered through SendMessage with hand-made Collision values, so no
		// physics step takes part.
		ground.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = GameObject.Find("Floor") });
		Assert.True(ground.isFlying);
		Assert.Equal(4, ground.mySpring.maxDistance);
		ground.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Floor") });
		// Three collision messages are sent in all, but only two ground events are expected, so
		// the contact with the untagged Head is not counted.
		ground.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Head") });
		Assert.False(ground.isFlying);
		Assert.Equal(0, ground.mySpring.minDistance);
		Assert.Equal(2, events);

		ground.transform.position = new Vector3(1, 0, 0);
		Engine.Frame();
		Assert.Equal(-3, Find<PlayerStability>("Foot").force, 3);
		Assert.True(Find<Rigidbody>("Foot").addedTorque.x < 0);
		Assert.Equal(Quaternion.identity.eulerAngles, GameObject.Find("Head").transform.eulerAngles);
		GameObject.Find("Head").transform.position = new Vector3(10, 0, 10);
		Engine.Frame();
		// From the Head at (10, 0, 10), the sphere at (0, 0, 10) lies along -x.
		// Quaternion.eulerAngles then reads m02 = -1 and m22 = 0, so atan2 gives -90 degrees,
		// which Deg wraps to 270.
		Assert.Equal(270, GameObject.Find("Head").transform.eulerAngles.y, 3);
		// (2, 3, 1) is the parent's scale (2, 3, 1) applied to the Badge's build-time local
		// position (1, 1, 1).
		Assert.Equal(new Vector3(2, 3, 1), GameObject.Find("Badge").transform.localPosition);
	}

	/// <summary>
	/// Used by both camera tests: a ball tagged Followable, with a collider, at (0, 0, 20), for a
	/// click or touch to pick as the camera target.
	/// </summary>
	static void FollowableBall()
	{
		var ball = Scenes.Obj("Ball");
		ball.tag = "Followable";
		ball.AddComponent<BoxCollider>();
		ball.transform.position = new Vector3(0, 0, 20);
	}

	[Fact]
	public void CameraControlFollowsAClickedTargetTogglesLookAndPullsInAtWalls()
	{
		Build(() =>
		{
			var rig = Scenes.Obj("Rig");
			var control = rig.AddComponent<CameraControl>();
			rig.AddComponent<CameraLook>().enabled = false;
			var camera = Scenes.Obj("Camera", rig.transform);
			camera.tag = "MainCamera";
			camera.transform.localPosition = new Vector3(0, 0, 5);
			control.MainCamera = camera.AddComponent<Camera>();
			control.Target = control.DefaultTarget = Scenes.Obj("Default").transform;
			control.Speed = 1;
			control.Smart = control.DoSyncPosition = true;
			// 1 << 4 = 16 selects layer 4 only, which is the layer the Wall added near the end of
			// the test is put on.
			control.CameraDebugRaycastMask = 1 << 4;
			FollowableBall();
		});
		var control = Find<CameraControl>("Rig");
		Input.mousePosition = new Vector3(640, 360, 0);
		Input.SetKey("mouse 0", true);
		Engine.Frame();
		Assert.Equal("Ball", control.Target.name);
		Engine.Run(0.5f);
		// After half a second of following the ball at z 20, the rig is expected to have moved
		// forward along z.
		Assert.True(control.transform.position.z > 0.01f);

		Input.SetKey("mouse 1", true);
		Engine.Frame();
		Assert.True(control.GetComponent<CameraLook>().enabled);
		Input.SetKey("mouse 1", false);
		Input.SetKey("mouse 2", true);
		Engine.Frame();
		Assert.False(control.GetComponent<CameraLook>().enabled);
		Input.SetKey("mouse 2", false);
		Engine.Frame();
		Assert.Equal("Default", control.Target.name);

		Assert.Equal(5, control.MainCamera.transform.localPosition.z);
		// The rig goes back to the origin and position syncing is turned off before the wall is
		// placed in front of it.
		control.transform.position = Vector3.zero;
		control.DoSyncPosition = false;
		var wall = Scenes.Obj("Wall");
		wall.layer = 4;
		wall.AddComponent<BoxCollider>().size = new Vector3(5, 5, 0.1f);
		wall.transform.position = new Vector3(0, 0, 2);
		Engine.Frame();
		// 1.75 stops the camera short of the wall at z 2, whose collider is 0.1 thick along z,
		// instead of at its 5-unit local offset.
		Assert.Equal(1.75f, control.MainCamera.transform.localPosition.z, 3);
	}

	[Fact]
	public void TouchCameraFollowsOneTouchTurnsWithTwoAndResetsWithThree()
	{
		Build(() =>
		{
			var rig = Scenes.Obj("Rig");
			var control = rig.AddComponent<TouchCameraControl>();
			control.MainCamera = Scenes.Obj("Camera", rig.transform).AddComponent<Camera>();
			control.Target = control.DefaultTarget = Scenes.Obj("Default").transform;
			control.Speed = 10;
			control.DoSyncPosition = true;
			FollowableBall();
		});
		var control = Find<TouchCameraControl>("Rig");
		Input.mousePosition = new Vector3(640, 360, 0);
		// Input.mousePosition is set as well as the touch, whose own position is left at zero.
		Input.touches = new[] { new Touch() };
		Engine.Frame();
		Assert.Equal("Ball", control.Target.name);
		Assert.Equal(5, control.MainCamera.transform.localPosition.z);
		Input.touches = new[] { new Touch { deltaPosition = new Vector2(4, 10) }, new Touch { deltaPosition = new Vector2(0, 10) } };
		Engine.Frame();
		// The expected angles match the means of the two touch deltas: horizontal (4 + 0) / 2 = 2
		// on y, and vertical (10 + 10) / 2 = 10 on x.
		Assert.Equal(10, control.transform.eulerAngles.x, 2);
		Assert.Equal(2, control.transform.eulerAngles.y, 2);
		Assert.True(control.transform.position.z > 0.01f);
		Input.touches = new[] { new Touch(), new Touch(), new Touch() };
		Engine.Frame();
		Assert.Equal("Default", control.Target.name);
	}

	[Fact]
	public void CameraLookTurnsByDragAndOrbitZoomScrollsPinchesAndPullsIn()
	{
		Build(() =>
		{
			var eye = Scenes.Obj("Eye");
			eye.AddComponent<Camera>().fov = 30;
			var look = eye.AddComponent<CameraLook>();
			look.Key = KeyCode.Mouse1;
			look.FOVDepends = true;
			var pivot = Scenes.Obj("Pivot");
			var zoom = pivot.AddComponent<OrbitCameraZoom>();
			zoom.CameraTransform = Scenes.Obj("OrbitCamera", pivot.transform).transform;
			zoom.CameraTransform.gameObject.AddComponent<Camera>();
			zoom.CameraTransform.localPosition = new Vector3(0, 0, -5);
			zoom.RayMask = 1 << 4;
		});
		var look = Find<CameraLook>("Eye");
		// The first frame at (100, 100) fixes a starting mouse position. The 10-pixel move made
		// with Mouse1 held is then the only drag, and it is expected to turn the camera by 5
		// degrees with fov 30 and FOVDepends on.
		Input.mousePosition = new Vector3(100, 100, 0);
		Engine.Frame();
		Input.SetKey(KeyCode.Mouse1, true);
		Input.mousePosition = new Vector3(110, 100, 0);
		Engine.Frame();
		Assert.Equal(5, look.transform.localEulerAngles.y, 3);

		var zoom = Find<OrbitCameraZoom>("Pivot");
		Input.SetAxis("ScrollWheel", 10);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(4.05f, zoom.Zoom, 3);
		Assert.Equal(-4.5f, zoom.CameraTransform.localPosition.z, 3);
		Engine.Run(0.5f);
		Assert.InRange(zoom.Zoom, 2.5f, 2.8f);
		Input.SetAxis("ScrollWheel", 0);

		var wall = Scenes.Obj("Wall");
		wall.layer = 4;
		wall.AddComponent<BoxCollider>().size = new Vector3(5, 5, 0.1f);
		// The wall is placed first at z -1.05 and then at -4. At -1.05 the camera is expected to
		// be pulled in to local z -0.7. At -4 it is expected to sit back at -Zoom.
		wall.transform.position = new Vector3(0, 0, -1.05f);
		Engine.Frame();
		Assert.Equal(-0.7f, zoom.CameraTransform.localPosition.z, 3);
		wall.transform.position = new Vector3(0, 0, -4);
		Engine.Frame();
		Assert.Equal(-zoom.Zoom, zoom.CameraTransform.localPosition.z, 3);
		zoom.FOVZoom = true;
		Object.Destroy(wall);
		zoom.IsHandheld = true;
		// A pinch: the second touch's x goes 100, 80 and then 60 from the first touch at 0, so the
		// gap shrinks by 20 each frame and Zoom is expected to grow.
		Input.touches = new[] { new Touch(), new Touch { position = new Vector2(100, 0), phase = TouchPhase.Moved } };
		Engine.Frame();
		float before = zoom.Zoom;
		Input.touches = new[] { new Touch(), new Touch { position = new Vector2(80, 0), phase = TouchPhase.Moved } };
		Engine.Frame();
		Assert.True(zoom.Zoom > before);
		Assert.Equal(before, zoom.CameraTransform.GetComponent<Camera>().fov, 3);
		float top = zoom.Zoom;
		// This leaves only 0.01 of room. Because the next pinch is expected to leave Zoom exactly
		// at top and not at top + 0.01, a step that would pass MaxZoom is dropped rather than
		// clipped.
		zoom.MaxZoom = top + 0.01f;
		Input.touches = new[] { new Touch(), new Touch { position = new Vector2(60, 0), phase = TouchPhase.Moved } };
		Engine.Frame();
		Assert.Equal(top, zoom.Zoom);
	}

	[Fact]
	public void HandheldCameraLookTurnsByOneFingerDrag()
	{
		// Set before Build, so the device type is in place before CameraLook is created. A 4-pixel
		// horizontal drag is then expected to turn it 4 degrees.
		SystemInfo.deviceType = DeviceType.Handheld;
		Build(() => Scenes.Obj("Eye").AddComponent<CameraLook>());
		Input.touches = new[] { new Touch { deltaPosition = new Vector2(4, 0) } };
		Engine.Frame();
		Assert.Equal(4, Find<CameraLook>("Eye").transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void TouchesReachTheButtonsTheyHitWhichDriveControlsAndFlash()
	{
		Match(false);
		// GameObject.Find("LeftPlayer") below depends on the objects that Match(false) creates.
		// This test adds its own objects outside Build.
		var camera = Scenes.Obj("TouchCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraTouchConv>().RaycastMask = -1;
		camera.transform.position = new Vector3(0, 10, 0);
		var button = Scenes.Obj("Punch");
		// With the camera at (0, 10, 0), this places the button 3 units along +z from it, where a
		// touch at (640, 360) is expected to hit it.
		button.transform.position = new Vector3(0, 10, 3);
		button.AddComponent<BoxCollider>();
		button.AddComponent<MeshRenderer>().material.color = Color.white;
		var gui = button.AddComponent<GUIControl>();
		gui.Control = GameObject.Find("LeftPlayer").GetComponent<Controls>();
		gui.IsAttack = true;
		gui.ButtonType = ButtonTypeEnum.InGameButton;
		button.AddComponent<HighlightButtonHandheld>().ButtonType = ButtonTypeEnum.InGameButton;
		Engine.Frame();
		Input.touches = new[] { new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began } };
		Engine.Frame();
		// Began is expected to set ActionLimiter to 0.04 and turn the button blue. Ended is
		// expected to reset it to 0 and restore white.
		Assert.Equal(0.04f, gui.Control.ActionLimiter, 4);
		Assert.Equal(Color.blue, button.GetComponent<Renderer>().material.color);
		Input.touches = new[] { new Touch { position = new Vector2(640, 360), phase = TouchPhase.Ended } };
		Engine.Frame();
		Assert.Equal(0, gui.Control.ActionLimiter);
		Assert.Equal(Color.white, button.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void MouseHighlightsButtonsAndTextsAndDragsBodies()
	{
		Build(() =>
		{
			var camera = Scenes.Obj("Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<MoveRigidbody>().RaycastMask = -1;
			camera.GetComponent<MoveRigidbody>().Strength = 7;
			var body = Scenes.Obj("Body");
			body.AddComponent<BoxCollider>();
			body.AddComponent<Rigidbody>().isKinematic = true;
			body.transform.position = new Vector3(0, 0, 5);
			Scenes.Obj("Button").AddComponent<GUITexture>().color = Color.white;
			GameObject.Find("Button").AddComponent<HighlightButton>();
			Scenes.Obj("Label").AddComponent<GUIText>().material.color = Color.white;
			GameObject.Find("Label").AddComponent<HighlightText>();
		});
		var button = GameObject.Find("Button");
		// Mouse events are sent straight to the object through SendMessage rather than raised from
		// the pointer.
		button.SendMessage("OnMouseEnter");
		Assert.Equal(Color.yellow, button.GetComponent<GUITexture>().color);
		button.SendMessage("OnMouseDown");
		Assert.Equal(Color.blue, button.GetComponent<GUITexture>().color);
		button.SendMessage("OnMouseUp");
		Assert.Equal(Color.white, button.GetComponent<GUITexture>().color);
		var label = GameObject.Find("Label");
		label.SendMessage("OnMouseEnter");
		Assert.Equal(Color.yellow, label.GetComponent<GUIText>().material.color);
		label.SendMessage("OnMouseExit");
		Assert.Equal(Color.white, label.GetComponent<GUIText>().material.color);

		var body = Find<Rigidbody>("Body");
		Input.mousePosition = new Vector3(640, 360, 0);
		Input.SetKey("mouse 0", true);
		Engine.Frame();
		Assert.False(body.isKinematic);
		body.transform.position = new Vector3(1, 0, 5);
		Engine.Frame();
		// Matches Strength 7 times the one-unit x offset of the body from x 0, where it was
		// grabbed, pointing back toward it.
		Assert.Equal(new Vector3(-7, 0, 0), body.velocity);
		Input.SetKey("mouse 0", false);
		Engine.Frame();
		// After the button is released, a zeroed velocity is expected to stay zero, showing the
		// drag has ended.
		body.velocity = Vector3.zero;
		Engine.Frame();
		Assert.Equal(Vector3.zero, body.velocity);

		Find<MoveRigidbody>("Camera").IsHandheld = true;
		body.transform.position = new Vector3(0, 0, 5);
		// Only the second touch sits at (640, 360). The same (-7, 0, 0) velocity is expected from
		// it as from the mouse.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began }, new Touch { position = new Vector2(640, 360), phase = TouchPhase.Began } };
		Engine.Frame();
		body.transform.position = new Vector3(1, 0, 5);
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved }, new Touch { position = new Vector2(640, 360), phase = TouchPhase.Moved } };
		Engine.Frame();
		Assert.Equal(new Vector3(-7, 0, 0), body.velocity);
	}
}
