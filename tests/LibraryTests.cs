/*
 * Drives the game through Session commands and direct component calls to check reset behaviours,
 * the audio managers, GUI helpers and saved records. Many checks read Engine.Log, a shared list of
 * log lines, through Lines or by slicing it from a recorded count. Tests that need an empty world
 * call Engine.Reset, or OnePixelCamera, which resets first. Tests that need a running hole go
 * through Play or SinkHoleOneWithTheGoldenAcorns, which tap through the menus. The ThumbStick,
 * ScaleIPhone and RepositionOnAndroid tests rely on the 640 x 1136 screen, which the ScaleIPhone
 * test puts back after changing it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Evt = POINTER_INFO.INPUT_EVENT;

// Reset behaviours, sound managers, GUI helpers and stored records.
public class LibraryTests
{
	/// <summary>
	/// Callers append the release point to this drag, which starts at (320, 568). For example,
	/// Shoot + "432 568" pulls 112 to the right.
	/// </summary>
	const string Shoot = "drag GameRoot/WorldRoot/GameTransform/BallSelector 320 568 ";
	/// <summary>
	/// The trailing slash lets callers append a child name directly.
	/// </summary>
	const string Level = "GameRoot/WorldRoot/GameTransform/LevelsRoot/Level/";

	/// <summary>Starts hole 1 with the acorn in view, then runs the commands.</summary>
	static Session Play(Session s, params string[] commands)
	{
		// The menu steps always run before the caller's commands, in order. The wait 7 lets the
		// hole start before any shot.
		foreach (string c in new[] { "tap GUI/MainMenuFree/Play", "tap GUI/HelpScreen/Back", "wait 7" }.Concat(commands))
			s.Run(c);
		return s;
	}

	/// <summary>Hole 1: one shot takes the three golden acorns, the next sinks the acorn (2 strokes, par 3).</summary>
	static Session SinkHoleOneWithTheGoldenAcorns()
	{
		// Each shot is followed by a wait so the acorn settles before the next drag.
		return Play(Session.Start(), Shoot + "432 568", "wait 4", Shoot + "207 455", "wait 3");
	}

	// Reset behaviours
	[Fact]
	public void ResetGOPutsTheCarrierTheSplinePatrollerTheWindAndTheAcornBack()
	{
		Session s = Session.Start();
		Transform acorn = GameManager.Instance.Acorn;
		// The reset behaviour is attached before Play, so it is in place for the whole hole. After
		// ResetGO, the acorn is expected back under GameTransform at (0, 0, -60) with no velocity.
		GenericResetBehaviour acornReset = acorn.gameObject.AddComponent<GenericResetBehaviour>();
		Play(s);
		Patroller carrier = GameObject.Find(Level + "AcornGrabber").GetComponent<Patroller>();
		Patroller onSpline = GameObject.Find(Level + "SplinePatroller").GetComponent<Patroller>();
		ForceRadiator wind = GameObject.Find(Level + "WindBeetle").GetComponent<ForceRadiator>();
		// Both edits are made before the shot, so the resets below must undo them:
		// splinePatrolTime back to 4, and forceToApply back to (1000, 0, 0).
		onSpline.speedVariance = 2f;
		wind.forceToApply = Vector3.zero;
		// This release point sends the acorn to the carrier, which the parent check below
		// confirms.
		s.Run(Shoot + "376 665");
		s.Run("wait 1.5");
		// Carried and still moving; the pieces have moved on; the wind beetle rests.
		Assert.Equal(carrier.transform, acorn.parent);
		Assert.NotEqual(Vector3.zero, acorn.rigidbody.velocity);
		Assert.NotEqual(4f, onSpline.splinePatrolTime);
		Assert.False(wind.isRadiating);

		foreach (ResetBehaviour r in new ResetBehaviour[] { acornReset, carrier.GetComponent<PatrollerResetBehaviour>(),
			onSpline.GetComponent<PatrollerResetBehaviour>(), wind.GetComponent<ForceRadiatorResetBehaviour>() })
			r.ResetGO();
		Assert.Equal(GameObject.Find("GameRoot/WorldRoot/GameTransform").transform, acorn.parent);
		Assert.Equal(new Vector3(0f, 0f, -60f), acorn.localPosition);
		Assert.Equal(Vector3.zero, acorn.rigidbody.velocity);
		// Positions are compared by distance to 1 decimal, which leaves room for float drift.
		Assert.Equal(0f, Vector3.Distance(new Vector3(-200f, -346.41f, 0f), carrier.transform.localPosition), 1);
		Assert.Equal(0f, Vector3.Distance(new Vector3(-346.41f, -200f, 0f), onSpline.transform.localPosition), 1);
		Assert.Equal(Quaternion.identity, onSpline.transform.localRotation);
		Assert.Equal(4f, onSpline.splinePatrolTime);
		// The state at Start: the force radiator's own default, before the beetle's first idle.
		Assert.Equal(new Vector3(1000f, 0f, 0f), wind.forceToApply);
		Assert.True(wind.isRadiating);
	}

	/// <summary>
	/// Counts every matching line in Engine.Log, not only recent ones, so the expected counts cover
	/// everything logged so far.
	/// </summary>
	static int Lines(string text) { return Engine.Log.Count(l => l.Contains(text)); }

	// Sound managers
	[Fact]
	public void MusicSwitchesBetweenTitleAndHoleTracks()
	{
		Play(Session.Start(), "tap GUI/PauseButton", "tap GUI/PauseMenu/Base/Quit", "alert YES");
		string[] music = Engine.Log.Where(l => l.StartsWith("[audio] MusicManager plays")).ToArray();
		// Splitting "[audio] MusicManager plays TitleMusic" on spaces puts the track name at index
		// 3. The order is title at launch, gameplay at the hole, title after quitting.
		Assert.Equal(new[] { "TitleMusic", "GameplayMusic", "TitleMusic" }, music.Select(l => l.Split(' ')[3]));
		Assert.True(MusicManager.Instance.audio.isPlaying);
		Assert.Equal("TitleMusic", MusicManager.Instance.audio.clip.name);
	}

	[Fact]
	public void MusicGoesOnIntoTheNextHoleAndTheSunkBallIsCheered()
	{
		Session s = SinkHoleOneWithTheGoldenAcorns();
		Assert.Equal(1, Lines("SFX2DManager plays Cheer"));
		s.Run("wait 8");
		s.Run("tap GUI/LevelComplete/Next");
		s.Run("wait 9");
		Assert.Contains("hud: hole 2", s.Run("show"));
		// Only one GameplayMusic line across both holes, so the track is not restarted for hole 2.
		Assert.Equal(1, Lines("MusicManager plays GameplayMusic"));
	}

	[Fact]
	public void CheersAndFrustrationsNeverRepeatTheLastLine()
	{
		Session.Start();
		SFX2DManager sfx = SFX2DManager.Instance;
		// Only lines logged after this point are examined, leaving out startup sounds.
		int from = Engine.Log.Count;
		for (int i = 0; i < 6; i++)
		{
			sfx.PlayRandomSquirrelCheer();
			sfx.PlayRandomSquirrelFrustration();
		}
		foreach (string kind in new[] { "Cheer", "Frustrated" })
		{
			string[] lines = Engine.Log.Skip(from).Where(l => l.Contains(kind)).ToArray();
			Assert.Equal(6, lines.Length);
			// Six of each kind, and no two neighbours are equal.
			for (int i = 1; i < lines.Length; i++) Assert.NotEqual(lines[i - 1], lines[i]);
		}
		// A single line is played again rather than searched past.
		sfx.squirrelCheersVO = new[] { new AudioClip("OnlyCheer") };
		sfx.PlayRandomSquirrelCheer();
		sfx.PlayRandomSquirrelCheer();
		Assert.Equal(2, Lines("OnlyCheer"));
	}

	[Fact]
	public void SoundManagerQueuesStopsAndWhileMutedDropsTheMusic()
	{
		Session.Start();
		SoundManager sound = SoundManager.Instance;
		AudioSource music = GameObject.Find("Managers/SoundManager/Sounds/Music").audio;
		// Queued through the AnimManager: it plays when the action ends, not at once.
		sound.QueueSound(sound.transform, SoundManager.SoundID.MusicBG);
		// A queued sound waits for the engine to advance; after 0.1 s it plays.
		Assert.False(music.isPlaying);
		Engine.Run(0.1f);
		Assert.True(music.isPlaying);
		sound.StopSound(SoundManager.SoundID.MusicBG);
		Assert.False(music.isPlaying);
		sound.PlaySound(SoundManager.SoundID.MusicBG);
		Assert.True(music.isPlaying);

		sound.Mute = true;
		Assert.False(music.isPlaying);
		sound.PlaySound(SoundManager.SoundID.MusicBG);
		sound.QueueSound(sound.transform, SoundManager.SoundID.MusicBG);
		Engine.Run(0.1f);
		sound.Mute = false;
		// Unmuting does not bring the music back. The two "Music plays Music" lines are the queued
		// play and the direct one before muting; the requests made while muted log nothing.
		Assert.False(music.isPlaying);
		Assert.Equal(2, Lines("[audio] Music plays Music"));
	}

	// GUI helpers
	[Fact]
	public void AGoldenHoleShowsTheBlastRingTheInterstitialAndScorecardNuts()
	{
		Session s = SinkHoleOneWithTheGoldenAcorns();
		Transform ring = GameManager.Instance.BlastRing;
		Assert.True(ring.GetComponent<MeshRenderer>().enabled);
		Assert.Equal("default", ring.animation.playing);
		ring.GetComponent<BlastRing>().HideBlast();
		Assert.False(ring.GetComponent<MeshRenderer>().enabled);
		// HideBlast turns off the renderer and clears the playing animation.
		Assert.Null(ring.animation.playing);

		s.Run("wait 5");
		Assert.Contains("screen Interstitial", s.Run("show"));
		Assert.All(GameObject.Find("GUI/Interstitial").GetComponentsInChildren<Animation>(), a => Assert.Equal("default", a.playing));

		s.Run("wait 3");
		Transform nut = GameObject.Find("GUI/LevelComplete/Scorecard/Nut1").transform;
		nut.GetComponent<ScorecardNut>().TweenIn(0.5f);
		s.Run("wait 0.4");
		// At 0.4 s into the 0.5 s tween, x and y are still 0. The nut then pops to full size at
		// once.
		Assert.Equal(new Vector3(0f, 0f, 1f), nut.localScale);
		s.Run("wait 1");
		Assert.Equal(Vector3.one, nut.localScale);
		// The pop-in fires one particle burst and one sound.
		Assert.Equal(1, Lines("[particles] Particle System plays"));
		Assert.Equal(1, Lines("SFX2DManager plays ScorePopin"));
		// Its burst is drawn by the GUI camera, 100 nearer, and goes after 10 s.
		Transform burst = GameObject.Find("AcornBurstScorecard(Clone)").transform;
		Assert.Equal(GameScene.GuiLayer, burst.gameObject.layer);
		Assert.Equal(nut.position + new Vector3(0f, 0f, -100f), burst.position);
		s.Run("wait 10");
		// After 10 more seconds the burst object is gone.
		Assert.Null(GameObject.Find("AcornBurstScorecard(Clone)"));
	}

	static Camera OnePixelCamera()
	{
		Engine.Reset();
		Camera cam = new GameObject("Cam").AddComponent<Camera>();
		// Half the screen height as orthographic size makes one world unit one pixel, with the
		// screen centre (320, 568) at world zero.
		cam.orthographicSize = Screen.height / 2f;
		return cam;
	}

	static void Pointer(Evt evt, Transform at, float x, float y)
	{
		UIManager.instance.Pointer(evt, at, new Vector3(x, y, 0f));
		// One engine step lets the panel and stick handle the event before the next assertion.
		Engine.Step();
	}

	[Fact]
	public void ThumbStickLocksItsAxisClampsToItsRadiusAndReturnsOnRelease()
	{
		OnePixelCamera();
		GameObject go = new GameObject("Stick");
		go.AddComponent<UIInteractivePanel>();
		ThumbStick stick = go.AddComponent<ThumbStick>();
		stick.Radius = 50f;
		stick.UseAxis = ThumbStick.ConstraintAxis.X;
		// This step lets the new components start before any pointer event.
		Engine.Step();
		// The stick starts at the screen centre (320, 568); a drag by (100, 30) keeps x only, held at 50.
		Pointer(Evt.PRESS, go.transform, 320f, 568f);
		Pointer(Evt.DRAG, go.transform, 420f, 598f);
		// The drag of (100, 30) keeps only x, and 100 is clamped to the radius, 50. NormalizedX is
		// then 50 / 50 = 1.
		Assert.Equal(new Vector3(50f, 0f, 0f), go.transform.position);
		Assert.Equal(1f, stick.NormalizedX, 4);
		stick.UseAxis = ThumbStick.ConstraintAxis.Y;
		Pointer(Evt.DRAG, go.transform, 420f, 578f);
		// With the axis switched to Y, only the y offset survives, and x goes to 0.
		Assert.Equal(new Vector3(0f, -20f, 0f), go.transform.position);
		// Both axes: the direction is kept, the length cut to the radius.
		stick.UseAxis = ThumbStick.ConstraintAxis.XY;
		Pointer(Evt.DRAG, go.transform, 480f, 678f);
		// (30, 40) has length 50, equal to the radius.
		Assert.Equal(0f, Vector3.Distance(new Vector3(30f, 40f, 0f), go.transform.position), 3);

		Pointer(Evt.RELEASE, go.transform, 480f, 678f);
		Engine.Run(0.2f);
		// After release, 0.2 s is enough for the stick to return to the origin.
		Assert.Equal(Vector3.zero, go.transform.position);
	}

	[Fact]
	public void ScaleIPhoneShrinksNarrowScreensOnlyWithTheirPlacements()
	{
		OnePixelCamera();
		ScaleIPhone narrow = new GameObject("Narrow").AddComponent<ScaleIPhone>();
		EZScreenPlacement label = new GameObject("Label").AddComponent<EZScreenPlacement>();
		label.screenPos = new Vector3(100f, 300f, 0f);
		narrow.placements = new[] { label };
		Engine.Step();
		// 640 x 1136 against 2:3: x and y scale by the ratio, the placement moves up by it.
		float f = (640f / 1136f) / (2f / 3f);
		Assert.Equal(new Vector3(f, f, 1f), narrow.transform.localScale);
		Assert.Equal(new Vector3(100f, 300f * f, 0f), label.screenPos);
		// World y is 568 minus screen y under the one-pixel camera, so 568 - 300 × 0.845 ≈ 314.5.
		Assert.Equal(568f - 300f * f, label.transform.position.y, 2);

		// A 768 x 1024 screen is 0.75 wide, wider than 2:3, so the scaler leaves its transform at
		// one. The label's y stays at the value already scaled once. The finally block restores
		// 640 x 1136 for the other tests.
		Screen.SetResolution(768, 1024, false);
		try
		{
			ScaleIPhone wide = new GameObject("Wide").AddComponent<ScaleIPhone>();
			wide.placements = new[] { label };
			Engine.Step();
			Assert.Equal(Vector3.one, wide.transform.localScale);
			Assert.Equal(300f * f, label.screenPos.y);
		}
		finally { Screen.SetResolution(640, 1136, false); }
	}

	[Fact]
	public void RepositionOnAndroidMovesToTheBottomCentreThenShowsItsCubes()
	{
		OnePixelCamera();
		GameObject cube = new GameObject("Cube");
		cube.SetActive(false);
		EZScreenPlacement place = new GameObject("Panel").AddComponent<EZScreenPlacement>();
		place.screenPos = new Vector3(40f, 0f, 0f);
		place.gameObject.AddComponent<RepositionOnAndroid>().cubes = new[] { cube };
		Engine.Step();
		// The placement's x of 40 is kept, and y goes to -568, the bottom edge.
		Assert.Equal(new Vector3(40f, -568f, 0f), place.transform.position);
		Assert.True(cube.activeSelf);
	}

	[Fact]
	public void FramesPerSecondShowsTheMeanRateEachHalfSecond()
	{
		Engine.Reset();
		FramesPerSecond fps = new GameObject("FPS").AddComponent<FramesPerSecond>();
		fps.FPSText = fps.gameObject.AddComponent<SpriteText>();
		Engine.Run(0.4f);
		// No text is shown before the first half second has passed.
		Assert.Equal("", fps.FPSText.Text);
		Engine.Run(0.2f);
		// After 0.6 s the engine's frame timing gives a mean of 30.
		Assert.Equal("FPS: 30.00", fps.FPSText.Text);
	}

	// Stored records
	[Fact]
	public void AFinishedHoleStoresItsStrokesAcornsAndTheNextUnlock()
	{
		Session s = SinkHoleOneWithTheGoldenAcorns();
		s.Run("wait 8");
		GameManager gm = GameManager.Instance;
		// One slot per hole for all 18: hole 1 holds "2", the other 17 are empty.
		Assert.Equal(new[] { "2" }.Concat(Enumerable.Repeat("", 17)), gm.GetStrokesForTheCourseAsStringArray());
		Assert.Equal(2, gm.GetStrokesForTheCourse());
		Assert.Equal(3, gm.GetAllAcornsCollected());
		// levelUnlockedPrefix + 1 is the key for the second hole, stored as the string "True".
		Assert.Equal("True", PlayerPrefs.GetString(gm.levelUnlockedPrefix + 1));
		Assert.Contains("StrokesForCourse \"/ 2\", NutsForCourse \"/ 54\", NutsCollectedTotal \"3\", Hole1 \"2\"", s.Run("show"));
	}

	[Fact]
	public void ResetGameDataWipesEveryRecordAndTheMembershipAndShowsOnboardingAgain()
	{
		Session.Start();
		GameManager gm = GameManager.Instance;
		gm.AppCoinHasBeenValidated();
		gm.BestTotalStrokes = 40;
		gm.SetStrokesForCurrentHole(3);
		PlayerPrefs.SetString("OnBoarding", false.ToString());
		// Membership, best score, hole strokes and the onboarding flag are all set beforehand, so
		// the wipe has each kind of record to clear.
		gm.ResetGameData();
		Assert.Equal(0, gm.BestTotalStrokes);
		Assert.Equal(0, gm.GetStrokesForTheCourse());
		Assert.False(PlayerPrefs.HasKey(gm.levelUnlockedPrefix + 0));
		Assert.False(PlayerPrefs.HasKey(GameManager.IS_APPCOIN_SCANNED_KEY));
		// The next start is a non-member's, with onboarding.
		Application.LoadLevel("GameScene");
		Engine.Run(0.1f);
		Assert.NotNull(GameObject.Find("GUI/MainMenuFree"));
		Assert.True(GameManager.Instance.canShowOnBoarding);
	}

	static GameData TaggedGameData()
	{
		GameObject go = new GameObject("GameData");
		go.tag = "GameData";
		return go.AddComponent<GameData>();
	}

	[Fact]
	public void GameDataKeepsOnlyOneGlobalCopyAcrossLoads()
	{
		Engine.Reset();
		Engine.RegisterScene("Empty", () => { });
		Assert.Null(GameData.Instance);
		GameData first = TaggedGameData();
		Engine.Step();
		// One engine step marks the first copy global.
		Assert.True(first.Global);
		GameData copy = TaggedGameData();
		// Two tagged: the global one counts.
		Assert.Same(first, GameData.Instance);
		Engine.Step();
		// A Unity object that has been destroyed compares equal to null through its overloaded ==,
		// which Assert.Null would not detect. So the second copy is destroyed after one step.
		Assert.True(copy == null);
		Application.LoadLevel("Empty");
		Engine.Step();
		// The global copy survives loading another scene and is still the instance.
		Assert.Same(first, GameData.Instance);
	}

	[Fact]
	public void IsAncestorTaggedLooksAtTheNodeAndEveryParent()
	{
		Engine.Reset();
		Transform root = new GameObject("Root").transform, mid = new GameObject("Mid").transform, leaf = new GameObject("Leaf").transform;
		root.tag = "Level";
		mid.parent = root;
		leaf.parent = mid;
		Assert.True(Utils.IsAncestorTagged(leaf, "Level"));
		Assert.True(Utils.IsAncestorTagged(root, "Level"));
		Assert.False(Utils.IsAncestorTagged(leaf, "Player"));
		// A null transform gives false.
		Assert.False(Utils.IsAncestorTagged(null, "Level"));
	}
}
