/*
 * Checks small scene helper components one at a time, driving frames with Step and faking screen
 * size, frame length, input axes, touches and platform through EngineHost. Most expected values in
 * the asserts are worked out from those faked numbers. The logo test instead follows the boot
 * start-up from the logo's animation-end event to the title screen.
 */
using System.Collections.Generic;
using Edelweiss.DecalSystem;
using UnityEngine;
using Xunit;

public class SceneHelperTests : GameTest
{
	[Fact]
	public void LogoAnimationEndMovesTheStartUpOnToTheTitleScreen ()
	{
		// Registering the Logo prefab lets Resources.Load return an object carrying LogoClosed,
		// whose event the test fires by hand.
		EngineHost.RegisterPrefab ("Logo", () => {
			GameObject logo = new GameObject ("Logo");
			logo.AddComponent<LogoClosed> ();
			return logo;
		});
		GameManager gameManager = GameContent.BuildBootScene ();
		gameManager.showLogo = true;
		gameManager.gameObject.AddComponent<LogoHolder> ().logo = (GameObject)Resources.Load ("Logo");
		Step ();
		GameManager.Instance.GetAssetLoader ().onInterfaceWasLoaded += name => GameContent.lastLoadedInterface = name;
		// After 120 frames no interface has loaded yet, so the start-up waits on the logo event
		// and not on a frame count.
		Step (120);
		Assert.Null (GameContent.lastLoadedInterface);

		// The logo animation's end event.
		GameObject.Find ("Logo(Clone)").GetComponent<LogoClosed> ().TriggerLogoClosed ();

		Assert.True (GameContent.StepUntil (() => GameContent.lastLoadedInterface != null, 600));
		Assert.Equal ("TitleScreen", GameContent.lastLoadedInterface);
		Assert.Null (GameObject.Find ("Logo(Clone)"));
		Assert.Null (gameManager.GetComponent<LogoHolder> ());
	}

	[Fact]
	public void HudFpsShowsTheMeanOfTheFrameRatesOverTheInterval ()
	{
		// displayFPS is static and can still hold text from an earlier test, which would break the
		// Null check below.
		HUDFPS.displayFPS = null;
		new GameObject ("FPS").AddComponent<HUDFPS> ();
		// Rates 4, 8, 8 over the 0.5 s interval: their mean, not 3 frames / 0.5 s.
		EngineHost.FrameLength = 0.25f;
		Step ();
		EngineHost.FrameLength = 0.125f;
		Step ();
		// After two frames only 0.375 s has passed, short of the 0.5 s interval, so nothing is
		// shown yet.
		Assert.Null (HUDFPS.displayFPS);
		Step ();
		// (4 + 8 + 8) / 3 = 6.67, shown with two decimals.
		Assert.Equal (20f / 3f, HUDFPS.FPS, 4);
		Assert.Equal (string.Format ("{0:F2} FPS", 20f / 3f), HUDFPS.displayFPS);
	}

	[Fact]
	public void ScaleObjectSetsTheChosenAxesFromTheScreenRatio ()
	{
		EngineHost.SetScreen (2400, 1080);
		ScaleObject horizontal = null, both = null;
		EngineHost.Build (() => {
			horizontal = new GameObject ("H").AddComponent<ScaleObject> ();
			both = new GameObject ("B").AddComponent<ScaleObject> ();
			horizontal.transform.localScale = both.transform.localScale = new Vector3 (3, 2, 4);
			both.scaleType = ScaleType.Both;
		});
		Step ();
		// The expected 1.25 equals (2400 / 1080) / (16 / 9), and it replaces the set 3 instead of
		// multiplying it. The default type changes only x.
		Assert.Equal (new Vector3 (1.25f, 2, 4), horizontal.transform.localScale);
		Assert.Equal (new Vector3 (1.25f, 1.25f, 4), both.transform.localScale);

		EngineHost.SetScreen (1080, 2400);
		both.scaleType = ScaleType.Vertical;
		both.ChangeScale ();
		// In portrait the same ratio inverts to 0.8. Vertical sets only y, so x keeps the 1.25
		// from before.
		Assert.Equal (new Vector3 (1.25f, 0.8f, 4), both.transform.localScale);
	}

	[Fact]
	public void SortingOrderIsSetAtStartAndRenderSettingsEveryFrame ()
	{
		GameObject go = new GameObject ("Sprite");
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer> ();
		SetObjectOrder order = go.AddComponent<SetObjectOrder> ();
		order.sortingLayerName = "Front";
		order.orderInLayer = 5;
		CostumRendererSettings settings = go.AddComponent<CostumRendererSettings> ();
		settings.fog = true;
		settings.fogStart = 7;
		Step ();
		Assert.Equal ("Front", sprite.sortingLayerName);
		Assert.Equal (5, sprite.sortingOrder);

		// Resetting the global render settings by hand shows that CostumRendererSettings writes
		// them again on the next frame, not just once.
		RenderSettings.fog = false;
		RenderSettings.fogStartDistance = 0;
		Step ();
		Assert.True (RenderSettings.fog);
		Assert.Equal (7f, RenderSettings.fogStartDistance);
	}

	[Fact]
	public void FlyCamFliesToEachWaypointInTurnAndWraps ()
	{
		Transform root = null, a = null, b = null, cam = null;
		EngineHost.Build (() => {
			root = new GameObject ("Waypoints").AddComponent<WaypointCam> ().transform;
			a = GameContent.Child (root.gameObject, "A", 0, 0).transform;
			a.localPosition = new Vector3 (0, 0, 30);
			b = GameContent.Child (root.gameObject, "B", 0, 0).transform;
			b.localPosition = new Vector3 (30, 0, 30);
			FlyCam fly = new GameObject ("Cam").AddComponent<FlyCam> ();
			fly.rotateSpeed = 60;
			fly.moveSpeed = 60;
			fly.magnitudeMax = 2;
			cam = fly.transform;
			cam.position = new Vector3 (0, 0, -20);
		});

		List<Transform> visits = new List<Transform> ();
		// Stepping stops after four visits or 400 frames. A point counts when the camera comes
		// within 2 of it and it is not the last recorded visit, so lingering near one point counts
		// once.
		for (int i = 0; i < 400 && visits.Count < 4; i++) {
			Step ();
			foreach (Transform point in new[] { root, a, b })
				if (Vector3.Distance (cam.position, point.position) < 2 && (visits.Count == 0 || visits[visits.Count - 1] != point))
					visits.Add (point);
		}
		// The WaypointCam's own transform is the first stop, and after B the camera wraps back to
		// it.
		Assert.Equal (new[] { root, a, b, root }, visits);
	}

	[Fact]
	public void MouseLookTurnsWithTheAxesAndClampsThePitch ()
	{
		MouseLook look = new GameObject ("Look").AddComponent<MouseLook> ();
		look.gameObject.AddComponent<Rigidbody> ();
		MouseLook yawOnly = new GameObject ("Yaw").AddComponent<MouseLook> ();
		yawOnly.axes = MouseLook.RotationAxes.MouseX;
		EngineHost.SetAxis ("Mouse X", 1);
		EngineHost.SetAxis ("Mouse Y", 2);
		// Yaw turns 15 degrees per frame per unit of Mouse X, so 3 × 15 × 1 = 45. The Mouse X-only
		// look leaves pitch at 0.
		Step (3);
		// Pitch 30, 60, then held at the 60 limit; it is negated, so -60 reads 300.
		Assert.Equal (300f, look.transform.localEulerAngles.x, 2);
		Assert.Equal (45f, look.transform.localEulerAngles.y, 2);
		Assert.True (look.rigidbody.freezeRotation);
		Assert.Equal (0f, yawOnly.transform.localEulerAngles.x, 2);
		Assert.Equal (45f, yawOnly.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void DontDestroyOnLoadKeepsItsObjectAcrossASceneLoad ()
	{
		GameObject kept = new GameObject ("Kept");
		kept.AddComponent<DontDestroyOnLoad> ();
		GameObject other = new GameObject ("Other");
		Application.LoadLevel ("Next");
		Step ();
		Assert.Equal ("Next", Application.loadedLevelName);
		Assert.NotNull (GameObject.Find ("Kept"));
		// Unity's overloaded == reports a destroyed object as null. Assert.Null would test the C#
		// reference, which still exists.
		Assert.True (other == null);
	}

	[Fact]
	public void AnimationEventsEnableTheChosenSourceAndFreezeTheGarageClip ()
	{
		GameObject go = new GameObject ("Garage");
		AudioSource first = go.AddComponent<AudioSource> (), second = go.AddComponent<AudioSource> ();
		first.enabled = second.enabled = false;
		PlaySoundIntro intro = go.AddComponent<PlaySoundIntro> ();
		intro.audioSource = new[] { first, second };
		// PlaySound enables the source at the given index, here the second, and leaves the other
		// disabled.
		intro.PlaySound (1);
		Assert.False (first.enabled);
		Assert.True (second.enabled);

		Animation animation = go.AddComponent<Animation> ();
		go.AddComponent<UpgradeAnimationEvents> ().StopAnimation ();
		Assert.Equal (0f, animation["GarageCamHolder"].speed);
	}

	[Fact]
	public void TimerCountsScaledTimeUpAndDownPausesAndFormats ()
	{
		TimeManager timer = new GameObject ("Timer").AddComponent<TimeManager> ();
		ITimeScale timeScale = new TimeScaleManager ();
		EngineHost.FrameLength = 0.25f;
		timer.StartTimer (125);
		Step (4);
		// Four frames of 0.25 s add one second, counting up from 125.
		Assert.Equal (126f, timer.GetFloatTime ());
		timer.PauseTimer ();
		Step (4);
		Assert.Equal (126f, timer.GetFloatTime ());

		timer.ResumeTimer ();
		timer.SetPositiveOrNegativeCounter (false);
		timeScale.SetTimeScale (2);
		Step (2);
		// Counting down at time scale 2, two frames of 0.25 s make one scaled second, so 126
		// becomes 125.
		Assert.Equal (125f, timer.GetFloatTime ());
		timeScale.SetDefaultTimeScale ();
		Step (4);
		// Four more frames at the default scale bring 125 to 124, shown as minutes and seconds.
		Assert.Equal ("02:04", timer.GetFormatedTime ());
		// 3725 s is 1 h 2 min 5 s, and only the minutes and seconds appear.
		Assert.Equal ("02:05", timer.GetFormatedTime (3725));

		// UpdateTime goes the counting way and stops at 0; counting itself passes 0.
		timer.UpdateTime (200);
		Assert.Equal (0f, timer.GetFloatTime ());
		Step (4);
		Assert.Equal (-1f, timer.GetFloatTime ());
		timer.ResetTimer ();
		Step (4);
		// After ResetTimer the time still reads 0 once another second of frames has passed.
		Assert.Equal (0f, timer.GetFloatTime ());
	}

	[Fact]
	public void NoiseDriftsSmoothlyWithinOneAndMd5GivesLowercaseHex ()
	{
		Noise noise = new Noise (1f);
		float last = noise.Update (), min = last, max = last;
		for (int i = 0; i < 600; i++) {
			float next = noise.Update ();
			Assert.InRange (next, -1f, 1f);
			// Successive values move by at most 0.1. The spread check after the loop shows the
			// value does drift over 600 updates.
			Assert.InRange (next - last, -0.1f, 0.1f);
			min = System.Math.Min (min, next);
			max = System.Math.Max (max, next);
			last = next;
		}
		Assert.True (max - min > 0.1f);

		// Bytes below 0x10 keep their leading zero.
		Assert.Equal ("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum (""));
	}

	[Fact]
	public void SceneCameraIsTheOtherCameraAndGeneralFunctionsUseIt ()
	{
		Camera gui = MakeCamera ("GUI"), scene = MakeCamera ("Scene"), popup = MakeCamera ("Popup");
		CameraManager.InitiateAllCameras (gui, popup);
		// The two cameras passed in are GUI and popup, so the third one is returned as the scene
		// camera.
		Assert.Same (scene, CameraManager.GetSceneCamera ());

		scene.transform.position = new Vector3 (1, 0, -10);
		// The expected numbers fit a 1280 × 720 screen with a half-height of 5 units, which is 72
		// pixels per unit: x = 640 + 72 × (2 − 1) = 712.
		Assert.Equal (new Vector2 (712, 360), GeneralFunctions.WorldToScreen (new Vector3 (2, 0, 0), scene));
		Vector3 corner = GeneralFunctions.ScreenToWorld (new Vector2 (1280, 720), scene);
		// The top-right corner lies 5 units up and 5 × 1280 / 720 to the right of the camera, on
		// the z = 0 plane.
		Assert.Equal (1 + 5 * 1280f / 720f, corner.x, 4);
		Assert.Equal (5f, corner.y, 4);
		Assert.Equal (0f, corner.z, 4);

		Assert.False (GeneralFunctions.IsMobile ());
		EngineHost.SetPlatform (RuntimePlatform.Android);
		Assert.True (GeneralFunctions.IsMobile ());
		EngineHost.SetPlatform (RuntimePlatform.WindowsEditor);
		Assert.False (GeneralFunctions.IsMobile ());
		// On a desktop platform, a began touch makes IsMobile report true after one frame.
		EngineHost.SetTouches (new Touch (Vector2.zero, TouchPhase.Began));
		Step ();
		Assert.True (GeneralFunctions.IsMobile ());
	}

	[Fact]
	public void DecalsCreateTheirDsMeshRenderers ()
	{
		GameObject go = new GameObject ("Decals");
		go.AddComponent<DS_Decals> ();
		go.AddComponent<DS_SkinnedDecals> ();
		Step ();
		// Adding the decal components creates child renderers of the DS_ subtypes.
		Assert.IsType<DS_DecalsMeshRenderer> (go.GetComponentInChildren<DecalsMeshRenderer> ());
		Assert.IsType<DS_SkinnedDecalsMeshRenderer> (go.GetComponentInChildren<SkinnedDecalsMeshRenderer> ());
	}

	static Camera MakeCamera (string name)
	{
		Camera camera = new GameObject (name).AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}
}
