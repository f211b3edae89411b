/*
 * Drives a fresh Session through scripted commands (tap, wait, alert, show) and checks the Engine
 * log and scene objects found by path. Covers the startup movie and free menu, a first Play that
 * passes through the help screen and loader, a later Play that skips help, and a later hole whose
 * camera holds on the flag. Waits advance time in order, so each test's command sequence sets what
 * it can observe.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The start of the app and the start of a hole.
public class StartTests
{
	const string Level = "GameRoot/WorldRoot/GameTransform/LevelsRoot/Level";

	[Fact]
	public void StartPlaysTheMovieThenShowsTheFreeMenuWithTitleMusicAndTheSquirrel()
	{
		Session.Start();
		// Index 0 means the movie must be the very first logged event of startup.
		Assert.Equal("[movie] Android-Coin-Vertical-HD-1920.mp4", Engine.Log[0]);
		Assert.Null(GameObject.Find("Loader"));
		Assert.NotNull(GameObject.Find("GUI/MainMenuFree/Play"));
		Assert.Null(GameObject.Find("GUI/MainMenu"));
		// Exactly one match: a second start of the title music would fail.
		Assert.Single(Engine.Log, l => l.StartsWith("[audio] MusicManager plays TitleMusic"));
		// The squirrel slides home (150, -350) from 700 to the right, its sound on the way.
		Assert.Contains("[audio] SFX2DManager plays AcornInHole once at volume 0.4", Engine.Log);
		Engine.Run(0.2f);
		Assert.Equal(new Vector3(150f, -350f, 0f), GameObject.Find("GUI/MainMenuFree/Squirrel").transform.localPosition);
	}

	[Fact]
	public void FirstPlayShowsHelpAndLeavingItLoadsHoleOneAfterTheLoader()
	{
		Session s = Session.Start();
		s.Run("tap GUI/MainMenuFree/Play");
		Assert.NotNull(GameObject.Find("GUI/HelpScreen"));
		s.Run("tap GUI/HelpScreen/Back");
		Assert.NotNull(GameObject.Find("GUI/InGameLoader"));
		// The level is still absent at 1.9 s and present by 2.1 s after leaving help.
		s.Run("wait 1.9");
		Assert.Null(GameObject.Find("Level"));
		s.Run("wait 0.2");
		// Loaded additively: the game scene is still there.
		Assert.NotNull(GameObject.Find(Level));
		Assert.NotNull(GameObject.Find("Managers/GameManager"));

		s.Run("wait 1");
		GameManager gm = GameManager.Instance;
		Assert.Contains("hud: hole 1, par 3, strokes 0", s.Run("show"));
		Vector3 start = GameObject.Find(Level + "/StartingPoint").transform.position;
		// The acorn sits at the starting point shifted by -60 on z, matched to three decimal
		// places.
		Assert.Equal(0f, Vector3.Distance(start + new Vector3(0f, 0f, -60f), gm.Acorn.position), 3);
		SmoothFollow follow = gm.GameCam.GetComponent<SmoothFollow>();
		// The camera targets the flag first and, 2 s later, the acorn.
		Assert.Equal(GameObject.Find(Level + "/Flag").transform, follow.Target);
		s.Run("wait 2");
		Assert.Equal(gm.Acorn, follow.Target);
	}

	[Fact]
	public void LaterPlayStartsHoleOneAtOnce()
	{
		Session s = Session.Start();
		// A first round through help, then out by quit confirmed at the alert, so the next Play is
		// a later one.
		foreach (string c in new[] { "tap GUI/MainMenuFree/Play", "tap GUI/HelpScreen/Back", "wait 4", "tap GUI/PauseButton", "tap GUI/PauseMenu/Base/Quit", "alert YES" })
			s.Run(c);
		Assert.NotNull(GameObject.Find("GUI/MainMenuFree"));

		s.Run("tap GUI/MainMenuFree/Play");
		Assert.Null(GameObject.Find("GUI/HelpScreen"));
		Assert.NotNull(GameObject.Find("GUI/InGameLoader"));
		s.Run("wait 3");
		Assert.Contains("hud: hole 1, par 3, strokes 0", s.Run("show"));
	}

	[Fact]
	public void LaterHoleHoldsTheCameraOnTheFlagThenFollowsTheAcorn()
	{
		Session s = Session.Start();
		// Level-b from level select opens the hole the later show reports as hole 2.
		foreach (string c in new[] { "tap GUI/MainMenuFree/Play", "tap GUI/HelpScreen/Back", "wait 7", "tap GUI/PauseButton", "tap GUI/PauseMenu/Base/LevelSelect", "tap GUI/LevelSelect/LevelButtons/Level-b" })
			s.Run(c);
		// Snapped to the flag (0, 400) as the level loads, held 2 s after the hole starts.
		s.Run("wait 2.2");
		Assert.Contains("camera: (0, 400)", s.Run("show"));
		s.Run("wait 2.5");
		string shown = s.Run("show");
		Assert.Contains("hud: hole 2, par 3, strokes 0", shown);
		Assert.Contains("camera: (0, 400)", shown);
		s.Run("wait 1");
		Assert.Contains("acorn: world (0, 0), screen (320, 568)", s.Run("show"));
	}
}
