using System.Linq;
using UnityEngine;
using Xunit;

// Menu screens and the back key, pause, level select, settings and mute, the
// paywall and unlock, the game end.
public class MenuTests
{
	const string Selector = "GameRoot/WorldRoot/GameTransform/BallSelector";
	const string Buttons = "GUI/LevelSelect/LevelButtons/";

	static string Do(Session s, params string[] lines) { return string.Join("\n", lines.Select(s.Run)); }
	static bool Up(string path) { return GameObject.Find(path) != null; }
	static string Text(string path) { return GameObject.Find(path).GetComponent<SpriteText>().Text; }
	// The open screens, with their texts on screen.
	static string Screens(Session s) { return string.Join("; ", s.Run("show").Split('\n').Where(l => l.StartsWith("screen "))); }

	// A fresh app; the first Play shows help, leaving it starts hole 1; then the pause menu.
	static Session Paused()
	{
		Session s = Session.Start();
		Do(s, "tap GUI/MainMenuFree/Play", "tap GUI/HelpScreen/Back", "wait 7", "tap GUI/PauseButton");
		return s;
	}

	// From the pause menu through the level select to a hole, the acorn resting at the start.
	static string ToHole(Session s, string level)
	{
		return Do(s, "tap GUI/PauseMenu/Base/LevelSelect", "tap " + Buttons + level, "wait 9");
	}

	// A hole in one, then the level-end screen.
	static void Sink(Session s) { Do(s, "drag " + Selector + " 320 568 320 456", "wait 8"); }

	[Fact]
	public void TitleScreensOpenSwipeLinkAndGoBack()
	{
		Session s = Session.Start();
		Do(s, "tap GUI/MainMenuFree/Help", "drag GUI/HelpScreen 480 568 160 568", "wait 1");
		Assert.Contains("Page2 \"LET GO TO SHOOT\"", s.Run("show"));
		Do(s, "drag GUI/HelpScreen 160 568 480 568", "wait 1");
		Assert.Contains("screen HelpScreen: Page1", s.Run("show"));
		s.Run("tap GUI/HelpScreen/Back");
		Assert.Equal("screen MainMenuFree", Screens(s));

		s.Run("tap GUI/MainMenuFree/About");
		Assert.Contains("[webview] http://www.gamestudio.example/app/terms/", s.Run("tap GUI/AboutGame/Terms"));
		Assert.Contains("[webview] http://play.google.com/store/apps/details?id=com.velrebexgames.stuntbugs", s.Run("tap GUI/AboutGame/StuntBugs"));
		s.Run("tap GUI/AboutGame/Back");
		Assert.Equal("screen MainMenuFree", Screens(s));

		s.Run("tap GUI/MainMenuFree/Settings");
		Assert.Equal("screen Settings", Screens(s));
		s.Run("tap GUI/Settings/Back");
		Assert.Equal("screen MainMenuFree", Screens(s));
		Assert.False(s.Finished);
	}

	[Fact]
	public void BackKeyWalksThePriorityChain()
	{
		Session s = Session.Start();
		// Help, settings, about and the scan screen go back to the title.
		foreach (string open in new[] { "GUI/MainMenuFree/Help", "GUI/MainMenuFree/Settings", "GUI/MainMenuFree/About", "GUI/MainMenuFree/Unlock" })
		{
			Do(s, "tap " + open, "key Escape");
			Assert.Equal("screen MainMenuFree", Screens(s));
		}
		// Help from Play has no previous screen: leaving it starts hole 1.
		Assert.Contains("buttonID : Level-a", Do(s, "tap GUI/MainMenuFree/Play", "key Escape"));
		s.Run("wait 7");
		// During a hole: pause; on the pause menu: resume.
		s.Run("key Escape");
		Assert.True(Up("GUI/PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		// Settings opened from pause goes back to pause.
		Do(s, "tap GUI/PauseMenu/Base/Settings", "key Escape");
		Assert.True(Up("GUI/PauseMenu"));
		s.Run("key Escape");
		Assert.False(Up("GUI/PauseMenu"));
		Assert.True(Up("GUI/PauseButton"));
		Assert.Equal(1f, Time.timeScale);
		// The level-end screen ignores it.
		Sink(s);
		Assert.Contains("ignoring back button", s.Run("key Escape"));
		Assert.True(Up("GUI/LevelComplete"));
		Assert.False(s.Finished);
		// A main menu: quit the app.
		s = Session.Start();
		Assert.Contains("[app] quit", s.Run("key Escape"));
		Assert.True(s.Finished);
	}

	[Fact]
	public void PauseButtonFreezesTheHoleUntilResume()
	{
		Session s = Paused();
		Assert.Contains("screen PauseMenu: HoleIndicatorText \"1\"", s.Run("show"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Up("GUI/GameHud"));
		// The course's patroller stands still and the view does not pan while paused.
		Transform patroller = GameObject.Find("GameRoot/WorldRoot/GameTransform/LevelsRoot/Level/SplinePatroller").transform;
		Vector3 at = patroller.position;
		Do(s, "drag - 320 568 100 568", "wait 2");
		Assert.Equal(at, patroller.position);
		Assert.Equal(0f, GameManager.Instance.GameCam.transform.position.x, 3);

		Assert.Contains("hud: hole 1, par 3, strokes 0", Do(s, "tap GUI/PauseMenu/Base/Resume", "show"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Up("GUI/PauseMenu"));
		s.Run("wait 1");
		Assert.NotEqual(at, patroller.position);
	}

	[Fact]
	public void PauseScreensReturnToPauseAndFocusPausesOnlyDuringAHole()
	{
		Session s = Session.Start();
		s.Run("focus");
		Assert.False(Up("GUI/PauseMenu"));
		Do(s, "tap GUI/MainMenuFree/Play", "tap GUI/HelpScreen/Back", "wait 7", "focus");
		Assert.True(Up("GUI/PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		foreach (string[] screen in new[] { new[] { "Settings", "Settings/Back" }, new[] { "Info", "AboutGame/Back" }, new[] { "Help", "HelpScreen/Back" } })
		{
			s.Run("tap GUI/PauseMenu/Base/" + screen[0]);
			Assert.False(Up("GUI/PauseMenu"));
			Assert.False(Up("GameRoot/WorldRoot/GameTransform"));
			s.Run("tap GUI/" + screen[1]);
			Assert.True(Up("GUI/PauseMenu/Base/Resume"));
			Assert.True(Up("GameRoot/WorldRoot/GameTransform"));
			Assert.Equal(0f, Time.timeScale);
		}
		// Replay loads the hole again, strokes from 0.
		Do(s, "tap GUI/PauseMenu/Base/Resume", "drag " + Selector + " 320 568 432 568", "wait 4");
		Assert.Equal(1, GameManager.Instance.Strokes);
		Do(s, "tap GUI/PauseButton", "tap GUI/PauseMenu/Base/Replay", "wait 7");
		Assert.Contains("hud: hole 1, par 3, strokes 0\nacorn: world (0, 0)", s.Run("show"));
		// and takes shots again.
		Do(s, "drag " + Selector + " 320 568 432 568", "wait 4");
		Assert.Equal(1, GameManager.Instance.Strokes);
	}

	[Fact]
	public void QuitAsksAndOnlyYesReturnsToTheTitle()
	{
		Session s = Paused();
		Assert.Matches(@"\[alert\] [^:\n]+: Are you sure you want to quit\? \[YES\] \[NO\]", s.Run("tap GUI/PauseMenu/Base/Quit"));
		s.Run("alert NO");
		Assert.True(Up("GUI/PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		// The NO answered that alert; a stray answer later does nothing.
		s.Run("alert YES");
		Assert.True(Up("GUI/PauseMenu"));

		s.Run("tap GUI/PauseMenu/Base/Quit");
		Assert.Contains("MusicManager plays TitleMusic", s.Run("alert YES"));
		Assert.Equal("screen MainMenuFree", Screens(s));
		Assert.False(Up("GUI/PauseMenu"));
		Assert.False(Up("GameRoot/WorldRoot/GameTransform/LevelsRoot/Level"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelSelectFromPauseLoadsTheTappedLevel()
	{
		Session s = Paused();
		string output = ToHole(s, "Level-c");
		Assert.Contains("starting level 2", output);
		Assert.Contains("hud: hole 3, par 5, strokes 0", s.Run("show"));
		Assert.False(Up("GUI/LevelSelect"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LevelButtonsShowLockStarsAndTheGoldNutTotal()
	{
		Session s = Paused();
		PlayerPrefs.SetInt("acornsCollectedInLevel0", 1);
		PlayerPrefs.SetInt("acornsCollectedInLevel2", 3);
		PlayerPrefs.SetInt("acornsCollectedInLevel17", 5);	// more than 3 counts as 3
		Do(s, "tap GUI/PauseMenu/Base/LevelSelect", "wait 2");
		string[] stars = { "100", "000", "111", "111" };
		string[] levels = { "Level-a", "Level-b", "Level-c", "Level-r" };
		for (int i = 0; i < levels.Length; i++)
		{
			string b = Buttons + levels[i] + "/";
			Assert.Equal(stars[i], string.Concat(Enumerable.Range(1, 3).Select(n => Up(b + "Star" + n) ? "1" : "0")));
			// Every hole is unlocked: the label shows, the lock does not.
			Assert.False(Up(b + "Lock"));
			Assert.True(Up(b + "Label"));
			Assert.Equal(new Vector3(0.92f, 0.92f, 1f), GameObject.Find(Buttons + levels[i]).transform.localScale);
		}
		Assert.Equal("7", Text("GUI/LevelSelect/NutsHolder/GoldNuts/Collected"));
		// Back goes to the menu for a player without the full game.
		s.Run("tap GUI/LevelSelect/Back");
		Assert.Equal("screen MainMenuFree", Screens(s));
	}

	[Fact]
	public void SettingsKnobsSetMusicAndSoundVolumes()
	{
		Session s = Session.Start();
		Do(s, "tap GUI/MainMenuFree/Settings", "drag GUI/Settings/MusicKnob 420 668 320 668", "drag GUI/Settings/SoundKnob 420 518 370 518");
		Assert.Equal(0.5f, MusicManager.Instance.volume, 3);
		Assert.Equal(0.75f, SFX2DManager.Instance.volume, 3);
		Assert.Equal(0.5f, GameObject.Find("GUI/Settings/MusicBacking").transform.localScale.x, 3);
		Assert.Equal(0.75f, GameObject.Find("GUI/Settings/SoundBacking").transform.localScale.x, 3);
		s.Run("tap GUI/Settings/Back");
		Assert.Contains("ButtonClick once at volume 0.75", s.Run("tap GUI/MainMenuFree/About"));
	}

	[Fact]
	public void KnobsStopAtBothEndsAndStayOnTheirLine()
	{
		Session s = Session.Start();
		s.Run("tap GUI/MainMenuFree/Settings");
		Transform music = GameObject.Find("GUI/Settings/MusicKnob").transform;
		Transform sound = GameObject.Find("GUI/Settings/SoundKnob").transform;
		// Past the full end, and off the line upwards.
		Do(s, "drag GUI/Settings/MusicKnob 420 668 380 668", "drag GUI/Settings/MusicKnob 380 668 600 760");
		Assert.Equal(1f, MusicManager.Instance.volume, 3);
		Assert.Equal(new Vector3(100, 100, 0), music.localPosition);
		// Past the zero end.
		s.Run("drag GUI/Settings/SoundKnob 420 518 50 500");
		Assert.Equal(0f, SFX2DManager.Instance.volume, 3);
		Assert.Equal(new Vector3(-100, -50, 0), sound.localPosition);
		Assert.Equal(0f, GameObject.Find("GUI/Settings/SoundBacking").transform.localScale.x);
	}

	[Fact]
	public void MuteFlagsSilenceTheManagersAndTheLevelsVolumeMuters()
	{
		// At their start the managers took the game's (unmuted) flags: volume 0.4, not their own 1.
		Session s = Paused();
		Assert.Equal(0.4f, MusicManager.Instance.volume, 3);
		Assert.Equal(0.4f, SFX2DManager.Instance.volume, 3);
		GameManager gm = GameManager.Instance;
		AudioSource muted = GameObject.Find("GameRoot/WorldRoot/GameTransform/LevelsRoot/Level/VolumeMuter").GetComponent<AudioSource>();
		Assert.Equal(0.4f, muted.volume, 3);

		gm.IsMusicMute = true;
		gm.IsSFXMute = true;
		Assert.Equal(0f, MusicManager.Instance.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, SFX2DManager.Instance.volume);
		Assert.Equal(0f, muted.volume);
		Assert.Matches("ButtonClick once at volume 0(\n|$)", s.Run("tap GUI/PauseMenu/Base/Resume"));
		// A hole loaded while muted starts muted.
		Do(s, "tap GUI/PauseButton", "tap GUI/PauseMenu/Base/Replay", "wait 7");
		muted = GameObject.Find("GameRoot/WorldRoot/GameTransform/LevelsRoot/Level/VolumeMuter").GetComponent<AudioSource>();
		Assert.Equal(0f, muted.volume);

		gm.IsMusicMute = false;
		gm.IsSFXMute = false;
		Assert.Equal(0.4f, MusicManager.Instance.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(0.4f, muted.volume, 3);
	}

	[Fact]
	public void HoleFourPaywallOffersScanOrBuyAndStaysLocked()
	{
		Session s = Paused();
		ToHole(s, "Level-d");
		Sink(s);
		Assert.Contains("UnlockFullGame \"UNLOCK THE FULL GAME!\"", s.Run("show"));
		Assert.True(Up("GUI/LevelComplete/Continue"));
		Assert.False(Up("GUI/LevelComplete/Next"));

		Do(s, "tap GUI/LevelComplete/Continue", "tap GUI/ScanOrBuyAfterDemo/Buy");
		Assert.Matches(@"\[billing\] buy \S+\.unlock: not paid", s.Run("tap GUI/IAPScreen/Buy"));
		Assert.Contains("nothing to restore", s.Run("tap GUI/IAPScreen/Restore"));
		Assert.True(Up("GUI/IAPScreen"));
		Assert.False(GameManager.Instance.IsAppCoinScanned());
		Assert.False(UIManager.instance.blockInput);
		s.Run("tap GUI/IAPScreen/Back");
		Assert.Equal("screen ScanOrBuyAfterDemo", Screens(s));

		// The scan: offline an alert and nothing more; back returns to scan-or-buy.
		s.Run("tap GUI/ScanOrBuyAfterDemo/Scan");
		Assert.Matches(@"\[alert\] [^:\n]+: Oops, either you are not connected", s.Run("tap GUI/ReallyOpenVelreBex/Scan"));
		Assert.True(Up("GUI/ReallyOpenVelreBex"));
		s.Run("tap GUI/ReallyOpenVelreBex/Back");
		Assert.Equal("screen ScanOrBuyAfterDemo", Screens(s));
		// Online the licence refuses: the free menu says try again.
		Do(s, "tap GUI/ScanOrBuyAfterDemo/Scan", "net on");
		Assert.Contains("[licence] watermark not validated", Do(s, "tap GUI/ReallyOpenVelreBex/Scan", "wait 1"));
		Assert.Equal("screen MainMenuFree: SpeechText \"OOPS! PLEASE  TRY AGAIN\"", Screens(s));
		Assert.False(GameManager.Instance.IsAppCoinScanned());
		Assert.Equal(0, PlayerPrefs.GetInt("isAppCoinScanned"));
	}

	[Fact]
	public void PaidPurchaseOpensTheMemberMenuShowsHelpOnceMoreAndLiftsThePaywall()
	{
		Session s = Paused();
		ToHole(s, "Level-d");
		Sink(s);
		Do(s, "tap GUI/LevelComplete/Continue", "tap GUI/ScanOrBuyAfterDemo/Buy");
		InAppPurchaseManager.Instance.PaidForTest = true;
		Assert.Contains("Successful purchase!", s.Run("tap GUI/IAPScreen/Buy"));
		Assert.Equal("screen MainMenu", Screens(s));
		Assert.False(Up("GUI/MainMenu/Unlock"));

		// Help shows once in the unlocked game too, then Play starts at once.
		Do(s, "tap GUI/MainMenu/Play");
		Assert.True(Up("GUI/HelpScreen"));
		Do(s, "tap GUI/HelpScreen/Back", "wait 7", "tap GUI/PauseButton", "tap GUI/PauseMenu/Base/Quit", "alert YES");
		Assert.Contains("buttonID : Level-a", s.Run("tap GUI/MainMenu/Play"));
		Assert.False(Up("GUI/HelpScreen"));

		Do(s, "wait 7", "tap GUI/PauseButton");
		ToHole(s, "Level-d");
		Sink(s);
		Assert.True(Up("GUI/LevelComplete/Next"));
		Assert.False(Up("GUI/LevelComplete/Continue"));
		Assert.False(Up("GUI/LevelComplete/Squirrel/UnlockFullGame"));
	}

	[Fact]
	public void NextAfterHole18OpensTheEndScreenWithTheCourseRecord()
	{
		Session s = Paused();
		ToHole(s, "Level-r");
		// The golden acorns, then the flag: 2 strokes with 3 acorns (the interstitial plays first).
		Do(s, "drag " + Selector + " 320 568 432 568", "wait 4", "drag " + Selector + " 320 568 207 455", "wait 12");
		// Not hole 4: no paywall for a non-member.
		Assert.True(Up("GUI/LevelComplete/Next"));
		Assert.False(Up("GUI/LevelComplete/Continue"));
		Do(s, "tap GUI/LevelComplete/Next", "wait 3");
		Assert.True(Up("GUI/EndGame"));
		Assert.False(Up("GUI/LevelComplete"));
		string card = "GUI/EndGame/Scorecard/";
		Assert.Equal("/ 2", Text(card + "StrokesForCourse"));
		Assert.Equal("/ 62", Text(card + "ParForCourse"));
		Assert.Equal("3", Text(card + "NutsCollectedTotal"));
		Assert.Equal("2", Text(card + "Hole18"));
		Assert.Equal("", Text(card + "Hole1"));
		Assert.Equal("2", Text(card + "BestGameText"));
		Assert.Equal(2, GameManager.Instance.BestTotalStrokes);
		Assert.True(GameManager.Instance.HasFinishedEntireGameAtLeastOnce());
	}

	[Fact]
	public void BestTotalStrokesIsKeptOnlyWhenLower()
	{
		Session.Start();
		PlayerPrefs.SetInt("strokesForTheCourse0", 4);
		PlayerPrefs.SetInt("strokesForTheCourse17", 3);
		// No best yet, a lower best, a higher best.
		int[] stored = { 0, 5, 9 }, best = { 7, 5, 7 };
		for (int i = 0; i < stored.Length; i++)
		{
			GameManager.Instance.BestTotalStrokes = stored[i];
			GUIManager.Instance.AnimateGameEnd();
			Assert.Equal(best[i], GameManager.Instance.BestTotalStrokes);
			Assert.Equal(best[i].ToString(), Text("GUI/EndGame/Scorecard/BestGameText"));
		}
	}
}
