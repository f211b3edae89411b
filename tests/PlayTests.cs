using System;
using UnityEngine;
using Xunit;

// Aim and shoot, the camera, sinking the acorn and scoring the hole.
public class PlayTests
{
	const string Selector = "drag GameRoot/WorldRoot/GameTransform/BallSelector 320 568 ";

	/// <summary>Hole 1 started from the title, its acorn resting at the screen centre.</summary>
	static Session Hole1()
	{
		Session s = Session.Start();
		s.Run("tap GUI/MainMenuFree/Play");
		s.Run("tap GUI/HelpScreen/Back");
		s.Run("wait 7");
		return s;
	}

	/// <summary>A shot that rests (or sinks) and the lines printed meanwhile.</summary>
	static string Shoot(Session s, string to, float wait = 4f)
	{
		return s.Run(Selector + to) + "\n" + s.Run("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	static Vector3 AcornAt() { return GameManager.Instance.Acorn.position; }

	static bool Active(string path) { return GameObject.Find(path) != null; }

	static string Words(string text) { return string.Join(" ", text.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries)); }

	[Fact]
	public void APullAimsTheArrowAndSquirrelAndTheShotRollsOppositeAndCountsAStroke()
	{
		Session s = Hole1();
		GameManager gm = GameManager.Instance;
		// An 80 px pull down-right (half power) aims up-left: the arrow, drawn pointing up, turns 45 degrees.
		string shot = s.Run(Selector + "377 511");
		Assert.Contains("plays AcornPutt", shot);
		Assert.Equal(45f, gm.PowerArrow.localEulerAngles.z, 0);
		Assert.Equal(0.5f, gm.PowerArrow.localScale.y, 2);
		// The squirrel stands 90 behind the acorn, turned with the arrow.
		Assert.Equal(-63.6f, gm.Squirrel.transform.localPosition.x, 0);
		Assert.Equal(-63.6f, gm.Squirrel.transform.localPosition.y, 0);
		Assert.Equal(45f, gm.Squirrel.transform.localEulerAngles.z, 0);
		Assert.False(gm.BallSelector.gameObject.activeSelf);

		string rest = s.Run("wait 4");
		Assert.Contains("[anim] BlastRing plays", rest);
		Assert.Contains("hud: hole 1, par 3, strokes 1", s.Run("show"));
		Vector3 at = AcornAt();
		Assert.InRange(at.x, -150f, -125f);
		Assert.Equal(-at.x, at.y, 0);
		// The selector is back on the acorn at full size, the squirrel at its side.
		Assert.True(gm.BallSelector.gameObject.activeSelf);
		Assert.Equal(at.x, gm.BallSelector.position.x, 1);
		Assert.Equal(Vector3.one, gm.BallSelector.localScale);
		Assert.Equal(at.x - 90f, gm.Squirrel.transform.localPosition.x, 1);
	}

	[Fact]
	public void ShortPullsCancelAndLongerOnesPuttOrDriveWithForceByPower()
	{
		Session s = Hole1();
		// 40 px is under 0.3 of the 160 px range: no sound, no force, no stroke.
		string cancel = Shoot(s, "320 608");
		Assert.DoesNotContain("AcornPutt", cancel);
		Assert.DoesNotContain("AcornDrive", cancel);
		Assert.Equal(Vector3.zero, new Vector3(AcornAt().x, AcornAt().y));
		Assert.Equal(0, GameManager.Instance.Strokes);
		Assert.True(GameManager.Instance.BallSelector.gameObject.activeSelf);

		// 80 px (0.5) putts up-left about 195; 144 px (0.9) drives about 595 on the same line.
		string putt = Shoot(s, "377 511");
		Assert.Contains("AcornPutt", putt);
		Assert.DoesNotContain("AcornDrive", putt);
		Vector3 from = AcornAt();
		Assert.InRange(from.magnitude, 180f, 210f);
		string drive = Shoot(s, "422 466");
		Assert.Contains("AcornDrive", drive);
		Assert.DoesNotContain("AcornPutt", drive);
		Vector3 moved = AcornAt() - from;
		Assert.InRange(moved.magnitude, 570f, 620f);
		Assert.Equal(-moved.x, moved.y, 0);
		Assert.Equal(2, GameManager.Instance.Strokes);
	}

	[Fact]
	public void TheFrustratedKudosShowsOnceWhenStrokesPassParAndAgainAtAnOverParSink()
	{
		Session s = Hole1();
		// Nudges of 50 px (just over the cancel line) each count a stroke; par is 3.
		for (int i = 1; i <= 3; i++)
			Assert.DoesNotContain("KudosIn", Shoot(s, "320 618", 2f));
		string fourth = Shoot(s, "320 618", 2f);
		Assert.Contains("KudosIn", fourth);
		Assert.Contains("plays Frustrated", fourth);
		Assert.Matches("kudos: (OH NUTS!|DRAT!)", s.Run("show"));
		s.Run("wait 3");
		string fifth = Shoot(s, "320 618", 2f);
		Assert.DoesNotContain("KudosIn", fifth);
		Assert.Equal(5, GameManager.Instance.Strokes);

		// Sunk on the sixth: frustration instead of cheers; three over par scores 1000 - 600.
		string sink = Shoot(s, "320 440", 2f);
		Assert.Contains("plays AcornInHole", sink);
		Assert.Contains("plays Frustrated", sink);
		Assert.DoesNotContain("plays Cheer", sink);
		Assert.Matches("kudos: (OH NUTS!|DRAT!)", s.Run("show"));
		s.Run("wait 3");
		Assert.Matches("ShotTypeLabel \"IN THE HOLE! +400\"", s.Run("show"));
	}

	[Fact]
	public void DraggingTheGameViewPansInsideTheBoundsThenTheCameraFollowsTheAcornAgain()
	{
		Session s = Hole1();
		Transform cam = GameManager.Instance.GameCam.transform;
		Assert.Contains("camera: (0, 0)", s.Run("show"));
		// A pull right and down by more than the bounds: the view moves the other way, stopping at -700, 700.
		s.Run("drag - 320 568 1320 -1000");
		Assert.Contains("camera: (-700, 700)", s.Run("show"));
		s.Run("wait 1.5");
		Assert.Contains("camera: (-700, 700)", s.Run("show"));
		s.Run("wait 1.5");
		Assert.Contains("camera: (0, 0)", s.Run("show"));

		// Following: the camera keeps up with a rolling acorn.
		s.Run(Selector + "422 466");
		s.Run("wait 1");
		Assert.InRange(Vector3.Distance(new Vector3(cam.position.x, cam.position.y), new Vector3(AcornAt().x, AcornAt().y)), 0f, 40f);
		Assert.InRange(AcornAt().x, -600f, -100f);
	}

	[Fact]
	public void AShotIntoTheFlagSinksTheAcornScoresTheHoleAndNextLoadsHole2OnTheFlag()
	{
		Session s = Hole1();
		string sink = Shoot(s, "320 456", 2f);
		Assert.Contains("AcornHole plays HoleSwirl", sink);
		Assert.Contains("plays AcornInHole", sink);
		Assert.Contains("plays Cheer", sink);
		Assert.False(GameManager.Instance.Acorn.gameObject.activeSelf);
		Assert.Equal("AcornHole", GameManager.Instance.Acorn.parent.name);
		string show = s.Run("show");
		Assert.Matches("kudos: (NICE SHOT!|NUTTASTIC!)", show);
		Assert.DoesNotContain("hud:", show);

		s.Run("wait 3");
		Assert.Contains("screen PreLevelEndScoreDisplay: ShotTypeLabel \"HOLE IN ONE! 5000\", BaseScoreLabel \"5000\"", s.Run("show"));
		string end = s.Run("wait 1.5") + s.Run("show");
		Assert.DoesNotContain("Interstitial", end);
		Assert.Contains("screen LevelComplete: ParIndicator \"1\", Score \"5000\", ParForCourse \"/ 62\", StrokesForCourse \"/ 1\", "
			+ "NutsForCourse \"/ 54\", NutsCollectedTotal \"0\", Hole1 \"1\"", end);
		// The first score of the hole is stored without "New Best".
		Assert.Equal(5000, PlayerPrefs.GetInt("scoreLevel0"));
		Assert.False(Active("GUI/LevelComplete/Squirrel/SpeechBubble"));
		Assert.True(Active("GUI/LevelComplete/Next"));

		s.Run("tap GUI/LevelComplete/Next");
		s.Run("wait 5");
		// Hole 2 holds the camera on the flag, then follows the acorn at the start.
		Assert.Contains("hud: hole 2, par 3, strokes 0", s.Run("show"));
		Assert.Contains("camera: (0, 400)", s.Run("show"));
		s.Run("wait 4");
		Assert.Contains("acorn: world (0, 0), screen (320, 568)", s.Run("show"));
	}

	[Fact]
	public void TheScoreDisplayScoresStrokesAgainstParAndMultipliesByTheParCombo()
	{
		Session.Start();
		GameManager gm = GameManager.Instance;
		PreLevelEndScoreDisplay d = GUIManager.Instance.PreLevelEndScoreDisplayRoot.GetComponent<PreLevelEndScoreDisplay>();
		var table = new[]
		{
			(1, 3, 5000, "HOLE IN ONE!"), (1, 1, 5000, "HOLE IN ONE!"), (2, 5, 2500, "ALBATROSS!"), (2, 4, 2000, "EAGLE!"),
			(2, 3, 1500, "BIRDIE!"), (3, 3, 1000, "ON PAR!"), (4, 3, 900, "BOGEY!"), (5, 3, 800, "DOUBLE BOGEY!"),
			(6, 3, 400, "IN THE HOLE!"), (12, 3, 0, "IN THE HOLE!"),
		};
		foreach (var (strokes, par, score, label) in table)
		{
			gm.Par = par;
			gm.Strokes = strokes - 1;	// the sinking stroke is not counted yet
			gm.consecutiveOnParCount = 0;
			d.ShowTotalScore();
			Assert.Equal(score, d.finalScore);
			Assert.Equal(label + " " + score, Words(d.ShotTypeLabel.Text));
			Assert.Equal(score.ToString(), d.BaseScoreLabel.Text);
			Assert.Equal(strokes <= par ? 1 : 0, d.combo);
			Assert.False(d.YellowDivider.gameObject.activeSelf);
			Assert.Equal(strokes, PlayerPrefs.GetInt("strokesForTheCourse0"));
		}

		// Holes at or under par in a row build the combo; one over par breaks it.
		gm.Par = 3;
		gm.Strokes = 2;
		d.ShowTotalScore();
		gm.Strokes = 1;
		d.ShowTotalScore();
		Assert.Equal(2, d.combo);
		Assert.True(d.YellowDivider.gameObject.activeSelf);
		Assert.Equal("PAR COMBO X 2", d.ParComboLabel.Text);
		Assert.Equal("3000", d.FinalScoreLabel.Text);
		gm.Strokes = 3;
		d.ShowTotalScore();
		Assert.Equal(0, gm.consecutiveOnParCount);
		Assert.False(d.YellowDivider.gameObject.activeSelf);
	}

	[Fact]
	public void GoldenAcornsAddTheirBonusesToTheLevelEndScore()
	{
		Session s = Session.Start();
		GameManager gm = GameManager.Instance;
		PreLevelEndScoreDisplay d = GUIManager.Instance.PreLevelEndScoreDisplayRoot.GetComponent<PreLevelEndScoreDisplay>();
		// (base, combo, acorns) -> base x combo + 500, + 1000, + 2000 for the first, second, third acorn.
		foreach (var (score, combo, acorns, expected) in new[] { (1000, 1, 0, 1000), (1000, 1, 1, 1500), (1000, 1, 2, 2500), (1000, 1, 3, 4500), (1000, 2, 3, 5500) })
		{
			d.finalScore = score;
			d.combo = combo;
			gm.goldenAcornsCollected = acorns;
			GUIManager.Instance.AnimateLevelEnd();
			Assert.Equal(expected, PlayerPrefs.GetInt("currentScoreLevel0"));
			Assert.Contains("Score \"" + expected + "\"", s.Run("show"));
		}
	}

	[Fact]
	public void ThreeGoldenAcornsAtOrUnderParPlayTheInterstitialBeforeTheLevelEnd()
	{
		Session s = Hole1();
		// Left through the three acorns, then a full pull up-right into the flag: a birdie.
		Shoot(s, "432 568");
		Assert.Equal(3, GameManager.Instance.goldenAcornsCollected);
		Assert.Contains("plays Cheer", Shoot(s, "207 455", 2f));
		Assert.Equal(3, PlayerPrefs.GetInt("acornsCollectedInLevel0"));
		s.Run("wait 2.5");
		Assert.Contains("ShotTypeLabel \"BIRDIE! 1500\"", s.Run("show"));
		Assert.Equal(2, PlayerPrefs.GetInt("strokesForTheCourse0"));
		string interstitial = s.Run("wait 2") + s.Run("show");
		Assert.Contains("plays CheeringSmaller", interstitial);
		Assert.Contains("GoldenAcorns plays", interstitial);
		Assert.Contains("screen Interstitial", interstitial);
		Assert.DoesNotContain("LevelComplete", interstitial);
		s.Run("wait 3");
		// 1500 + 500 + 1000 + 2000.
		Assert.Contains("screen LevelComplete: ParIndicator \"2\", Score \"5000\"", s.Run("show"));
		Assert.Contains("NutsCollectedTotal \"3\", Hole1 \"2\"", s.Run("show"));

		// Over par with three acorns, or at par with two: straight to the level end.
		GUIManager g = GUIManager.Instance;
		PreLevelEndScoreDisplay d = g.PreLevelEndScoreDisplayRoot.GetComponent<PreLevelEndScoreDisplay>();
		foreach (var (strokes, acorns) in new[] { (4, 3), (3, 2) })
		{
			g.HideAllMenus();
			d.strokes = strokes;
			d.par = 3;
			GameManager.Instance.goldenAcornsCollected = acorns;
			d.OnFinishedShowingScore();
			Assert.False(g.InterstitialRoot.gameObject.activeSelf);
			Assert.True(g.LevelCompleteRoot.gameObject.activeSelf);
		}
	}

	[Fact]
	public void NewBestShowsOnlyWhenALaterScoreBeatsTheStoredOne()
	{
		Session s = Hole1();
		// On par (1000) first: stored, no "New Best".
		Shoot(s, "320 618", 2f);
		Shoot(s, "320 618", 2f);
		Shoot(s, "320 440", 7f);
		Assert.Contains("screen LevelComplete: ParIndicator \"3\", Score \"1000\"", s.Run("show"));
		Assert.False(Active("GUI/LevelComplete/Squirrel/SpeechBubble"));
		Assert.Equal(1000, PlayerPrefs.GetInt("scoreLevel0"));

		// A hole in one beats it; the same again only ties.
		foreach (bool newBest in new[] { true, false })
		{
			s.Run("tap GUI/LevelComplete/Replay");
			s.Run("wait 7");
			Shoot(s, "320 456", 7f);
			Assert.Contains("Score \"5000\"", s.Run("show"));
			Assert.Equal(newBest, Active("GUI/LevelComplete/Squirrel/SpeechBubble"));
			Assert.Equal(5000, PlayerPrefs.GetInt("scoreLevel0"));
		}
	}
}
