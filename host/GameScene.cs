// Host: the scene builders that stand in for the engine's scene files. "Loader" holds the game's
// LoadManager; "GameScene" makes every object the scripts find by path or hold in a public field,
// wired as they expect (art is a blank placeholder). GUI objects are on layer 8, seen by GUICam
// (one unit a pixel, origin at the screen centre); the world is seen by GameCam.
using UnityEngine;
using static Make;

/// <summary>
/// Build fills the manager fields first, then BuildWorld and BuildGui, which write both
/// GameManager's world fields and its HUD, loading screen and pause button, so it must run on an
/// empty scene where these objects do not yet exist.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The cameras split layers by bit masks: GUICam sees only 1 &lt;&lt; 8 = 256 and GameCam sees
	/// its complement, so a layer-8 object is drawn by GUICam alone and any other layer by GameCam
	/// alone.
	/// </summary>
	public const int GuiLayer = 8;

	public static void BuildLoader()
	{
		// The loader scene holds nothing but this root with its LoadManager.
		Add<LoadManager>(null, "Loader");
	}

	public static void Build()
	{
		Transform managers = Obj(null, "Managers");
		GameManager gm = Add<GameManager>(managers, "GameManager");
		GUIManager g = Add<GUIManager>(managers, "GUIManager");
		g.MyUIManager = Add<UIManager>(managers, "UIManager");
		// Levels takes the same 18 names that Course registers as scenes, so every listed level
		// has a builder to load.
		gm.Levels.AddRange(Course.Names);

		SoundManager sound = Add<SoundManager>(managers, "SoundManager");
		sound.Listener = sound.transform;
		Add<AudioSource>(Obj(sound.transform, "Sounds"), "Music").clip = new AudioClip("Music");
		MusicManager music = Add<MusicManager>(managers, "MusicManager");
		music.musicTitle = new AudioClip("TitleMusic");
		music.musicGameplay = new AudioClip("GameplayMusic");
		SFX2DManager sfx = Add<SFX2DManager>(managers, "SFX2DManager");
		// Sounds fills each AudioClip field still null with a clip named after the field, minus an
		// sfx prefix; the two voice arrays set next are AudioClip arrays, which Sounds does not
		// match.
		Sounds(sfx);
		sfx.squirrelCheersVO = new[] { new AudioClip("Cheer1"), new AudioClip("Cheer2") };
		sfx.squirrelFrustratedVO = new[] { new AudioClip("Frustrated1"), new AudioClip("Frustrated2") };

		// Prefabs stay out of play under an inactive root; their copies are active.
		ReferenceManager refs = Add<ReferenceManager>(managers, "ReferenceManager");
		Transform prefabs = Obj(null, "Prefabs");
		refs.AcornBurstPrefab = Add<ParticleSystem>(prefabs, "AcornBurst").transform;
		refs.AcornBurstScorecardPrefab = Add<ParticleSystem>(prefabs, "AcornBurstScorecard").transform;
		// The root is switched off after its children are added; each prefab keeps its own active
		// flag set while the hierarchy above it is off.
		prefabs.gameObject.SetActive(false);

		BuildWorld(gm);
		BuildGui(gm, g);
	}

	static void BuildWorld(GameManager gm)
	{
		// The world chain is GameRoot, WorldRoot, GameTransform, LevelsRoot; the acorn and the
		// aiming props hang from GameTransform beside LevelsRoot.
		gm.GameRoot = Obj(null, "GameRoot");
		gm.GameCam = Add<Camera>(gm.GameRoot, "GameCam");
		gm.GameCam.transform.localPosition = new Vector3(0f, 0f, -1000f);
		// An orthographic size is half the view height, so 568 shows 1136 units top to bottom;
		// GUICam below uses the same value.
		gm.GameCam.orthographicSize = 568f;
		gm.GameCam.cullingMask = ~(1 << GuiLayer);
		gm.GameCam.gameObject.AddComponent<SmoothFollow>();
		gm.WorldRoot = Obj(gm.GameRoot, "WorldRoot");
		gm.GameTransform = Obj(gm.WorldRoot, "GameTransform");
		gm.LevelsRoot = Obj(gm.GameTransform, "LevelsRoot");

		// The acorn: mass 1, drag 2, rests below speed 10 (a full pull carries it about 700 units).
		Rigidbody body = Add<Rigidbody>(gm.GameTransform, "Acorn");
		body.mass = 1f;
		body.drag = 2f;
		Sphere(body, 16f, false);
		Acorn acorn = body.gameObject.AddComponent<Acorn>();
		acorn.minSpeed = 10f;
		// The renderer that wears the texture sits two levels down, under acorn2 then Circle_001.
		acorn.textureWearer = Add<MeshRenderer>(Obj(body.transform, "acorn2"), "Circle_001").transform;
		// The splash is a sibling of the acorn, not its child, so the acorn's movement does not
		// carry it.
		acorn.waterSplash = Add<ParticleSystem>(gm.GameTransform, "WaterSplash").transform;
		acorn.waterSplash.gameObject.AddComponent<AudioSource>().clip = new AudioClip("Splash");
		gm.Acorn = body.transform;

		gm.BallSelector = Add<UIButton>(gm.GameTransform, "BallSelector").transform;
		gm.PowerArrow = Obj(gm.GameTransform, "PowerArrow");
		gm.BlastRing = Add<Animation>(gm.GameTransform, "BlastRing").transform;
		gm.BlastRing.gameObject.AddComponent<MeshRenderer>();
		gm.BlastRing.gameObject.AddComponent<BlastRing>();
		gm.Squirrel = Add<PackedSprite>(gm.GameTransform, "Squirrel");
	}

	static void BuildGui(GameManager gm, GUIManager g)
	{
		Transform gui = Obj(null, "GUI");
		// The layer must be set before any child is made: Obj copies the parent's layer only at
		// creation, so every GUI object below takes layer 8 this way.
		gui.gameObject.layer = GuiLayer;
		gm.GUICam = Add<Camera>(gui, "GUICam");
		gm.GUICam.transform.localPosition = new Vector3(0f, 0f, -1000f);
		gm.GUICam.orthographicSize = 568f;
		gm.GUICam.cullingMask = 1 << GuiLayer;

		g.MainMenuRoot = MainMenu(gui, "MainMenu", g);
		g.PlayButton = g.MainMenuRoot.Find("Play");
		// Find works because Buttons names each button by the first string of its pair; these two
		// come from the full menu only, not the free one.
		g.SettingsButton = g.MainMenuRoot.Find("Settings");
		g.MainMenuFreeVersionRoot = MainMenu(gui, "MainMenuFree", g);
		// Button places by child count: the free menu already has Squirrel plus four buttons, so
		// Unlock gets y = 400 - 80 * 5 = 0.
		Button(g.MainMenuFreeVersionRoot, "Unlock", g, "ToVelreBexConfirmScreenButtonTapped");
		g.ScanOrBuyAfterDemoRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "ScanOrBuyAfterDemo");
		// Buttons reads strings in name-and-method pairs; an odd count would index past the end.
		Buttons(g.ScanOrBuyAfterDemoRoot, g, "Play", "PlayTapped", "Scan", "ToVelreBexConfirmScreenButtonTapped", "Buy", "BuyGameTapped");
		g.IAPScreenRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "IAPScreen");
		Buttons(g.IAPScreenRoot, g, "Buy", "BuyFullVersionTapped", "Restore", "RestoreFullVersionTapped", "Back", "BackFromBuyFullVersionTapped");
		g.ReallyOpenVelreBexRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "ReallyOpenVelreBex");
		Buttons(g.ReallyOpenVelreBexRoot, g, "Scan", "ReallyStartVelreBexForRealsBecauseThePlayerReallyWantsTo", "Back", "BackFromCancelVelreBexScan");

		// Help: three pages, one screen width apart, swiped by the scroller.
		GUIScreenTransitionInHelpScreen help = Add<GUIScreenTransitionInHelpScreen>(gui, "HelpScreen");
		g.HelpScreenRoot = help.transform;
		help.scroller = help.gameObject.AddComponent<SidewaysScroller>();
		help.scroller.GuiObj = gui;
		help.scroller.MovingObj = Obj(help.transform, "Pages");
		string[] pages = { "DRAG BACK FROM THE ACORN TO AIM", "LET GO TO SHOOT", "SINK IT IN AS FEW STROKES AS YOU CAN" };
		help.scroller.ScrollSections = new Transform[pages.Length];
		// Each page is a text at x = 640 * i, so the three sit at 0, 640 and 1280.
		for (int i = 0; i < pages.Length; i++)
			help.scroller.ScrollSections[i] = Text(help.scroller.MovingObj, "Page" + (i + 1), pages[i], 640f * i).transform;
		// The back control is a BackButonDestinationControls added to the screen itself, and the
		// Back button sends OnExitScreenTapped to it.
		BackButton(help.transform);

		// Settings: each knob slides over its backing's width from its start (volume 0).
		g.SettingsRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "Settings");
		SettingsManager settings = g.SettingsRoot.gameObject.AddComponent<SettingsManager>();
		settings.MusicBacking = Add<PackedSprite>(g.SettingsRoot, "MusicBacking", -100f, 100f);
		settings.MusicKnob = Add<UIInteractivePanel>(g.SettingsRoot, "MusicKnob", -100f, 100f);
		settings.SoundBacking = Add<PackedSprite>(g.SettingsRoot, "SoundBacking", -100f, -50f);
		// Each knob starts on its backing's position, (-100, 100) for music and (-100, -50) for
		// sound.
		settings.SoundKnob = Add<UIInteractivePanel>(g.SettingsRoot, "SoundKnob", -100f, -50f);
		settings.MusicBacking.width = settings.SoundBacking.width = 200f;
		BackButton(g.SettingsRoot);

		g.AboutGameRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "AboutGame");
		BackButton(g.AboutGameRoot);
		// Back, made first as child 0, sits at y 400; the eleven pairs after it step down by 80,
		// so ThisGame, child 11, lands at y = 400 - 80 * 11 = -480.
		Buttons(g.AboutGameRoot, g, "Title", "BackToTitleFromAbout", "Terms", "TOUTapped", "FAQ", "FAQTapped",
			"Email", "EmailTapped", "VelreBex", "AboutVelreBexTapped", "StuntBugs", "StuntBugsTapped",
			"ScoopNinja", "ScoopNinjaTapped", "CakeTower", "CakeTowerTapped", "PeasAndCarrots", "PeasAndCarrotsTapped",
			"ThisGame", "SquirrelNuttTappedTapped");

		// Level select: one button a level, in level order, named and identified by the level.
		g.LevelSelectRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "LevelSelect");
		Transform levelButtons = Obj(g.LevelSelectRoot, "LevelButtons");
		for (int i = 0; i < Course.Names.Length; i++)
		{
			// The grid has three columns at x -200, 0 and 200 and rows 120 apart; the eighteenth
			// level (i 17) lands in column 17 % 3 = 2 and row 17 / 3 = 5, at (200, -150).
			UIButton b = Add<UIButton>(levelButtons, Course.Names[i], -200f + 200f * (i % 3), 450f - 120f * (i / 3));
			b.buttonID = Course.Names[i];
			b.scriptWithMethodToInvoke = g;
			b.methodToInvoke = "LevelTapped";
			Obj(b.transform, "Lock");
			// The label shows the 1-based number, so Level-a reads 1.
			Text(b.transform, "Label", (i + 1).ToString());
			Obj(b.transform, "VelreBexIcon");
			for (int s = 1; s <= 3; s++) Obj(b.transform, "Star" + s);
		}
		// The count text sits at LevelSelect/NutsHolder/GoldNuts/Collected and starts at 0.
		Text(Obj(Obj(g.LevelSelectRoot, "NutsHolder", 0f, -330f), "GoldNuts"), "Collected", "0");
		Button(g.LevelSelectRoot, "Back", g, "LevelSelectBackTapped");

		// Pause menu: base view and the confirm view that is pushed off screen.
		InGameMenuControls pause = Add<InGameMenuControls>(gui, "PauseMenu");
		// One object carries both the pause controls and its screen transition, and its transform
		// becomes PauseMenuRoot.
		pause.gameObject.AddComponent<GUIScreenTransitionInGameMenu>();
		g.PauseMenuRoot = pause.transform;
		Text(pause.transform, "HoleIndicatorText", "", 0f, 450f);
		pause.BaseViewRoot = Obj(pause.transform, "Base");
		Buttons(pause.BaseViewRoot, pause, "Resume", "ResumeGameTapped", "Settings", "SettingsTapped", "Info", "InfoTapped",
			"Help", "HelpTapped", "Quit", "QuitTapped");
		// These two send to the GUIManager rather than the pause controls; by child count they
		// follow the first five at y 0 and -80.
		Buttons(pause.BaseViewRoot, g, "LevelSelect", "PauseLevelSelectTapped", "Replay", "ReplayTapped");
		pause.ConfirmQuitViewRoot = Obj(pause.transform, "ConfirmQuit");
		Buttons(pause.ConfirmQuitViewRoot, pause, "Yes", "QuitConfirmTapped", "No", "QuitCancelTapped");

		PreLevelEndScoreDisplay score = Add<PreLevelEndScoreDisplay>(gui, "PreLevelEndScoreDisplay");
		g.PreLevelEndScoreDisplayRoot = score.transform;
		// Texts sets fields by reflection, so each name must be a public field of
		// PreLevelEndScoreDisplay; the four texts stack at y 300, 260, 220 and 180.
		Texts(score, score.transform, "ShotTypeLabel", "BaseScoreLabel", "ParComboLabel", "FinalScoreLabel");
		score.YellowDivider = Obj(score.transform, "YellowDivider");

		GUIScreenTransitionInLevelEnd levelEnd = Add<GUIScreenTransitionInLevelEnd>(gui, "LevelComplete");
		g.LevelCompleteRoot = levelEnd.transform;
		// The level-end screen and the GUIManager share this one score display.
		levelEnd.PreLevelEndScoreDisplayRoot = score.transform;
		AddScorecard(levelEnd.transform);
		levelEnd.SquirrelTF = Obj(levelEnd.transform, "Squirrel", -100f, -350f);
		Text(levelEnd.SquirrelTF, "SpeechBubble", "NEW BEST!");
		Text(levelEnd.SquirrelTF, "UnlockFullGame", "UNLOCK THE FULL GAME!");
		levelEnd.PanelToHideBestStrokes = Obj(levelEnd.transform, "BestStrokesCover");
		// One Next button serves as both the level-end screen's NextLevelButtonTSR and the
		// GUIManager's NextLevelButton.
		levelEnd.NextLevelButtonTSR = g.NextLevelButton = Button(levelEnd.transform, "Next", g, "NextLevelTapped").transform;
		levelEnd.ContinueButtonTSR = Button(levelEnd.transform, "Continue", g, "DemoEndTapped").transform;
		g.LevelSelectButton = Button(levelEnd.transform, "LevelSelect", g, "LevelEndLevelSelectTapped").transform;
		Button(levelEnd.transform, "Replay", g, "ReplayTapped");

		g.EndGameScreen = ScreenRoot<GUIScreenTransitionInGameEnd>(gui, "EndGame");
		AddScorecard(g.EndGameScreen);
		Add<ParticleSystem>(Obj(g.EndGameScreen, "Squirrel"), "Particle SystemShower");
		Buttons(g.EndGameScreen, g, "Credits", "CreditsFromEndTapped", "LevelSelect", "LevelEndLevelSelectTapped");

		g.InterstitialRoot = ScreenRoot<GUIScreenTransitionIn>(gui, "Interstitial");
		// The interstitial's animations are the Animation components on its two children, in this
		// order.
		g.InterstitialRoot.gameObject.AddComponent<SquirrelInterstitial>().AllAnimations =
			new[] { Add<Animation>(g.InterstitialRoot, "Squirrel"), Add<Animation>(g.InterstitialRoot, "GoldenAcorns") };

		g.InGameLoader = Obj(gui, "InGameLoader");
		Add<PackedSprite>(g.InGameLoader, "IngameLoaderText");
		g.Iris = Add<Animation>(gui, "Iris").transform;
		g.OnBoardingButton = Button(gui, "OnBoardingButton", g, "OnBoardingTapped").transform;
		// Button placed it by the GUI root's child count; it is reset to the screen centre so its
		// place does not depend on how many screens came before.
		g.OnBoardingButton.localPosition = Vector3.zero;
		gm.LoadingScreen = Obj(gui, "LoadingScreen");
		// HoleNumber's local y of 300 puts it at GUI y 550, just inside the top edge at 568.
		gm.GameHud = Obj(gui, "GameHud", 150f, 250f);	// its texts line up at the top
		Texts(gm, gm.GameHud, "HoleNumber", "ParNumber", "StrokeNumber");
		gm.PauseButton = Button(gui, "PauseButton", g, "PauseButtonTapped").transform;
		// As with the onboarding button, the child-count position is replaced by a fixed one near
		// the top-left.
		gm.PauseButton.localPosition = new Vector3(-250f, 500f, 0f);

		// Kudos slides up from below the screen; its holder sits low so that -500 is off screen.
		Kudos kudos = Add<Kudos>(Obj(gui, "KudosHolder", 0f, -300f), "Kudos", 0f, -500f);
		// Each assignment inside the call also stores the group's transform in its gfx field.
		kudos.positiveTexts = KudosTexts(kudos.gfxCheers = Obj(kudos.transform, "Cheers"), "NICE SHOT!", "NUTTASTIC!");
		kudos.confusedTexts = KudosTexts(kudos.gfxConfused = Obj(kudos.transform, "Confused"), "HUH?");
		kudos.frustratedTexts = KudosTexts(kudos.gfxFrustrated = Obj(kudos.transform, "Frustrated"), "OH NUTS!", "DRAT!");
	}

	static Transform MainMenu(Transform gui, string name, GUIManager g)
	{
		GUIScreenTransitionInMainMenu menu = Add<GUIScreenTransitionInMainMenu>(gui, name);
		// The squirrel starts at (150, -350) and its bubble sits 150 above it.
		menu.Squirrel = Obj(menu.transform, "Squirrel", 150f, -350f);
		menu.SpeechBubble = Obj(menu.Squirrel, "SpeechBubble", 0f, 150f);
		menu.SpeechText = Text(menu.SpeechBubble, "SpeechText");
		Buttons(menu.transform, g, "Play", "PlayTapped", "Settings", "SettingsTapped", "Help", "HelpFromTitleTapped", "About", "AboutGameTapped");
		return menu.transform;
	}

	/// <summary>
	/// The constraint limits the component to GUIScreenTransitionIn or a subtype; only the
	/// transform is returned.
	/// </summary>
	static Transform ScreenRoot<T>(Transform gui, string name) where T : GUIScreenTransitionIn
	{
		return Add<T>(gui, name).transform;
	}

	static void BackButton(Transform screen)
	{
		Button(screen, "Back", screen.gameObject.AddComponent<BackButonDestinationControls>(), "OnExitScreenTapped");
	}

	static void AddScorecard(Transform screen)
	{
		Scorecard card = Add<Scorecard>(screen, "Scorecard");
		// These seven texts take y 300 down to 60 in steps of 40 before the hole fields are added.
		Texts(card, card.transform, "ParIndicator", "Score", "BestGameText", "ParForCourse", "StrokesForCourse", "NutsForCourse", "NutsCollectedTotal");
		card.StrokesPerHoleFields = new Transform[18];
		// Hole texts run along y -100 at x = -255 + 30 * i, from -255 for hole 1 to 255 for hole
		// 18.
		for (int i = 0; i < 18; i++)
			card.StrokesPerHoleFields[i] = Text(card.transform, "Hole" + (i + 1), "", -255f + 30f * i, -100f).transform;
		// Three nuts that pop in (ScorecardNut), each with its particle system.
		card.Acorns = new Transform[3];
		// The nuts sit at x -60, 0 and 60; each Acorns entry is set inside the call, and the
		// particle system becomes the nut's child.
		for (int i = 0; i < 3; i++)
			Add<ParticleSystem>(card.Acorns[i] = Add<ScorecardNut>(card.transform, "Nut" + (i + 1), -60f + 60f * i, -200f).transform, "Particle System");
	}

	static Transform[] KudosTexts(Transform gfx, params string[] texts)
	{
		// The group is switched off before its texts are added; the texts are still made and their
		// transforms returned in argument order.
		gfx.gameObject.SetActive(false);
		Transform[] result = new Transform[texts.Length];
		for (int i = 0; i < texts.Length; i++) result[i] = Text(gfx, "Text" + (i + 1), texts[i]).transform;
		return result;
	}
}
