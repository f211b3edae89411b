/*
 * Drives the game's menu screens. Each screen is a Transform root that HideAllMenus switches off.
 * A single screen is then brought in through its GUIScreenTransitionIn component, so most handlers
 * hide everything first and then show one screen. Button handlers play a button sound through
 * SFX2DManager and pass state changes to GameManager. Update maps the Escape key to a back action,
 * chosen by which root is active and checked in a fixed priority order. Unlocking goes through
 * either a watermark check or an in-app purchase; both call GameManager.AppCoinHasBeenValidated,
 * after which GetCorrectMainMenu returns the full main menu.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {

	public Transform PlayButton;

	public Transform SettingsButton;
	
	public Transform MainMenuRoot;
	public Transform MainMenuFreeVersionRoot;
	public Transform IAPScreenRoot;
	
	public Transform LevelCompleteRoot;
	public Transform LevelSelectButton;
	public Transform NextLevelButton;
	
	public Transform OnBoardingButton;
	
	public Transform LevelSelectRoot;
	
	public Transform PauseMenuRoot;
	
	public Transform SettingsRoot;
	public Transform InGameLoader;
	
	public Transform EndGameScreen;
	
	public Transform InterstitialRoot;
	public Transform ReallyOpenVelreBexRoot;
	public Transform ScanOrBuyAfterDemoRoot;
	public Transform HelpScreenRoot;
	
	public Transform PreLevelEndScoreDisplayRoot;
	
	public Transform Iris;
	
	public Transform AboutGameRoot;
	public SpriteText BonusScore;
	public SpriteText GoldenBonus;
	public SpriteText ParScore;
	public SpriteText StrokeScore;
	public SpriteText TotalScore;
	
	/// <summary>
	/// Optional, and every use is null-checked. Its blockInput flag is raised while the purchase
	/// service initialises and lowered again in the init callbacks.
	/// </summary>
	public UIManager MyUIManager; //hacky
	
	/// <summary>
	/// Set by DemoEndTapped and cleared by PlayTapped. While it is true and the game is still
	/// locked, GetCorrectMainMenu and BackFromCancelVelreBexScan send the player to the post-demo
	/// scan-or-buy screen instead of the free main menu.
	/// </summary>
	public bool didJustFinishDemo = false;
	/// <summary>
	/// Blocks repeat taps in NextLevelTapped during the iris transition. Only AnimateLevelEnd
	/// clears it, so it stays set until the next level-complete screen appears.
	/// </summary>
	private bool isNextLevelButtonLocked = false;
	
	/// <summary>
	/// Set when a purchase starts and cleared by each purchase outcome and by the restore path. The
	/// success handler only logs it.
	/// </summary>
	public bool shouldTryToLoadNextLevelAfterPaywall = false;

	/// <summary>
	/// Passed to InAppPurchaseManager.Init by both the purchase and the restore paths.
	/// </summary>
	private string kIAPPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	/// <summary>
	/// Product identifier used by both BuyProduct and RestoreTransactions.
	/// </summary>
	private string kProductID = "com.velrebexgames.nuttputt.unlock";
	
	void Awake()
	{
		// Every screen root starts off, so nothing shows until a Show or TransitionIn call turns
		// one on.
		HideAllMenus();
	}
	
	void Update()
	{
		// Escape is the Android back key. Branches are tested in order, so an overlay such as Help
		// takes precedence over anything beneath it. A main menu quits the app; loader, score,
		// interstitial and post-demo screens swallow the key; the pause menu resumes; during play
		// it opens pause.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(HelpScreenRoot.gameObject.activeInHierarchy)
			{
				BackButonDestinationControls helpBtnControls = HelpScreenRoot.GetComponent<BackButonDestinationControls>();
				// A screen without the back-control component is left as it is.
				if(helpBtnControls != null) helpBtnControls.OnExitScreenTapped();
			}
			else if(SettingsRoot.gameObject.activeInHierarchy)
			{
				BackButonDestinationControls settingsBtnControls = SettingsRoot.GetComponent<BackButonDestinationControls>();
				if(settingsBtnControls != null) settingsBtnControls.OnExitScreenTapped();
			}
			else if(AboutGameRoot.gameObject.activeInHierarchy)
			{
				BackButonDestinationControls aboutBtnControls = AboutGameRoot.GetComponent<BackButonDestinationControls>();
				if(aboutBtnControls != null) aboutBtnControls.OnExitScreenTapped();
			}
			else if(ReallyOpenVelreBexRoot.gameObject.activeInHierarchy)
			{
				BackFromCancelVelreBexScan();
			}
			else if(MainMenuFreeVersionRoot.gameObject.activeInHierarchy || MainMenuRoot.gameObject.activeInHierarchy)
			{
				Debug.Log("back hit on menu - closing app");
				Application.Quit();
			}
			else if(InGameLoader.gameObject.activeInHierarchy ||
				LevelCompleteRoot.gameObject.activeInHierarchy ||
				EndGameScreen.gameObject.activeInHierarchy ||
				PreLevelEndScoreDisplayRoot.gameObject.activeInHierarchy ||
				InterstitialRoot.gameObject.activeInHierarchy ||
				ScanOrBuyAfterDemoRoot.gameObject.activeInHierarchy)
			{
				Debug.Log("ignoring back button as nothing valid to go back to");
			}
			else if(PauseMenuRoot.gameObject.activeInHierarchy)
			{
				ResumeGameTapped();
			}
			else if(GameManager.Instance.PauseButton.gameObject.activeInHierarchy)
			{
				PauseButtonTapped();
			}
		}
	}
	
	/// <summary>
	/// Unity calls this with true when the app gains focus. If play was running, the pause menu is
	/// opened on return.
	/// </summary>
	void OnApplicationFocus(bool pauseStatus)
	{
		if (pauseStatus && GameManager.Instance.PauseButton.gameObject.activeInHierarchy)
		{
			PauseButtonTapped();
		}
	}
	
	public void HideAllMenus()
	{
		SettingsRoot.gameObject.SetActive(false);
		PauseMenuRoot.gameObject.SetActive(false);
		LevelCompleteRoot.gameObject.SetActive(false);
		OnBoardingButton.gameObject.SetActive(false);
		EndGameScreen.gameObject.SetActive(false);
		PreLevelEndScoreDisplayRoot.gameObject.SetActive(false);
		
		InterstitialRoot.gameObject.SetActive(false);
		AboutGameRoot.gameObject.SetActive(false);
		
		MainMenuRoot.gameObject.SetActive(false);
		MainMenuFreeVersionRoot.gameObject.SetActive(false);
		IAPScreenRoot.gameObject.SetActive(false);
		ReallyOpenVelreBexRoot.gameObject.SetActive(false);
		ScanOrBuyAfterDemoRoot.gameObject.SetActive(false);
		HelpScreenRoot.gameObject.SetActive(false);
		
		// LevelSelectRoot is the only root that may be unassigned, so it alone is null-checked
		// here; LevelTapped checks it the same way.
		if(LevelSelectRoot!=null) LevelSelectRoot.gameObject.SetActive(false);
	}
	
	public void ShowMainMenu()
	{
		HideAllMenus();
		MainMenuRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	
	public void ShowMainMenuFreeVersion()
	{
		HideAllMenus();
		MainMenuFreeVersionRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	
	public void PlayIrisIn()
	{
		// Both clips are stopped and IrisIn is rewound, so a repeated call restarts it from its
		// first frame instead of continuing a half-played clip.
		Iris.animation.Stop("IrisIn");
		Iris.animation.Stop("IrisOut");
		Iris.animation.Rewind("IrisIn");
		Iris.animation.Play("IrisIn");
	}
	
	/// <summary>
	/// Same sequence as PlayIrisIn, applied to the IrisOut clip.
	/// </summary>
	public void PlayIrisOut()
	{
		Iris.animation.Stop("IrisIn");
		Iris.animation.Stop("IrisOut");
		Iris.animation.Rewind("IrisOut");
		Iris.animation.Play("IrisOut");
	}
	
	void Start()
	{
	}
	
	public static GUIManager Instance
	{
		get
		{
			// Looks the object up by hierarchy path on every access, without caching. The
			// Managers/GUIManager object must exist and carry this component, or the access
			// throws.
			return GameObject.Find("Managers/GUIManager").GetComponent<GUIManager>();
		}
	}
	public void WillShowIngameLoader(bool pValue)
	{
		// Switches the loader on or off and restarts its Loading animation each time it is shown.
		InGameLoader.gameObject.SetActive(pValue);
		if(pValue)
		{
			InGameLoader.FindChild("IngameLoaderText").GetComponent<PackedSprite>().PlayAnim("Loading");
		}
	}
	
	public void SetupInitialMenuState()
	{
	}
	
	public void AnimateMenuFromSplash()
	{
		// Both buttons start at zero scale. Each then gets two ScaleTo calls: a 0.25 s pop to 1.1,
		// followed by a 0.15 s settle back to 1.
		PlayButton.localScale = new Vector3(0, 0, 1);
		SettingsButton.localScale = new Vector3(0, 0, 1);
		
		AnimManager.ScaleTo(PlayButton, Vector3.one * 1.1f, 0.25f, EaseFunctions.Linear);
		AnimManager.ScaleTo(SettingsButton, Vector3.one * 1.1f, 0.25f, EaseFunctions.Linear);
		
		AnimManager.ScaleTo(PlayButton, Vector3.one, 0.15f, EaseFunctions.Linear);
		AnimManager.ScaleTo(SettingsButton, Vector3.one, 0.15f, EaseFunctions.Linear);
		
		GameManager.Instance.ToMenuFromSplash();
	}
	
	public void HelpFromTitleTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		
		// Back from Help returns to whichever menu GetCorrectMainMenu picks for the current unlock
		// and demo state.
		HelpScreenRoot.GetComponent<BackButonDestinationControls>().PreviousRoot = GetCorrectMainMenu();
		HelpScreenRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		
	}
	
	public void ShowOnBoarding()
	{
	}
	
	public void OnBoardingTapped()
	{
		// Hides the prompt and lets GameManager continue the level-start camera pan.
		OnBoardingButton.gameObject.SetActive(false);
		GameManager.Instance.AfterStartLevelCameraPanning();
	}
	
	public void VelreBexOnTitleTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		AboutGameRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	public void ToVelreBexConfirmScreenButtonTapped()
	{
		HideAllMenus();
		ReallyOpenVelreBexRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	
	public void ReallyStartVelreBexForRealsBecauseThePlayerReallyWantsTo()
	{
		// With no network the watermark check is not attempted. An Android alert is shown and the
		// current screen stays.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			string title = "Squirrel Nutt Putt";
			string message = "Oops, either you are not connected to the internet or there is a problem with the server. Please try again later.";
			string buttonText = "Done";
			EtceteraAndroid.showAlert(title, message, buttonText);
		}
		else
		{
			// The result arrives later through GotWatermarkResponse.
			VelreBexManager.Instance.OpenWatermarkController(GotWatermarkResponse);
		}
	}
	
	/// <summary>
	/// Either outcome lands on a main menu. A validated watermark unlocks the game and shows the
	/// full menu with the success speech; otherwise the free menu shows the try-again speech. The
	/// speech type is set before TransitionIn.
	/// </summary>
	void GotWatermarkResponse(bool validated)
	{
		Debug.Log("NutPutt watermark validated: "+validated);
		HideAllMenus();
		
		if(validated)
		{
			GameManager.Instance.AppCoinHasBeenValidated();
			MainMenuRoot.GetComponent<GUIScreenTransitionInMainMenu>().squirrelSpeechType = GUIScreenTransitionInMainMenu.SquirrelSpeechType.SUCCESS;
			MainMenuRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
		else
		{
			MainMenuFreeVersionRoot.GetComponent<GUIScreenTransitionInMainMenu>().squirrelSpeechType = GUIScreenTransitionInMainMenu.SquirrelSpeechType.TRY_AGAIN;
			MainMenuFreeVersionRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
	}
	
	/// <summary>
	/// Called when a back-controlled screen has no PreviousRoot. Only Help is handled: PlayTapped
	/// clears Help's PreviousRoot, so leaving first-time help starts level 1. Other screens do
	/// nothing here.
	/// </summary>
	public void
		OnExitScreenWithoutSpecifiedPreviousRoot(Transform callingScreen)
	{
		if(callingScreen == HelpScreenRoot)
		{
			GameManager.Instance.StartGameFromLevel1();
		}
	}
	
	public void PlayTapped()
	{
		
		SFX2DManager.Instance.PlayButtonSFX();
		
		// Only the menu roots are turned off here; if help follows, HideAllMenus clears the rest.
		MainMenuRoot.gameObject.SetActive(false);
		MainMenuFreeVersionRoot.gameObject.SetActive(false);
		ScanOrBuyAfterDemoRoot.gameObject.SetActive(false);
		
		// willShowHelp is true only the first time play is pressed in each unlock state, so help is
		// shown once before the demo and once more after unlocking.
		bool willShowHelp = false;
		if(GameManager.Instance.IsAppCoinScanned())
		{
			if(!GameManager.Instance.HasSeenHelpBeforeDemo)
			{
				willShowHelp = true;
				GameManager.Instance.HasSeenHelpBeforeDemo = true;
			}
		}
		else
		{
			if(!GameManager.Instance.HasSeenHelpBeforeUnlockedGame)
			{
				willShowHelp = true;
				GameManager.Instance.HasSeenHelpBeforeUnlockedGame = true;
			}
		}
		
		if(willShowHelp)
		{
			Instance.HideAllMenus();
			Instance.HelpScreenRoot.GetComponent<BackButonDestinationControls>().PreviousRoot = null;
			Instance.HelpScreenRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
		else
		{
			GameManager.Instance.StartGameFromLevel1();
		}
		// Playing again ends the post-demo state, so GetCorrectMainMenu falls back to the free
		// main menu.
		didJustFinishDemo = false;
	}
	
	public void PauseButtonTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		PauseMenuRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		// ChosenLevel is zero-based, so level index 0 shows hole 1.
		PauseMenuRoot.gameObject.transform.FindChild("HoleIndicatorText").GetComponent<SpriteText>().Text = (GameManager.Instance.ChosenLevel + 1).ToString();
		GameManager.Instance.ToPauseFromGame();
	}
	
	public void SettingsTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		
		BackButonDestinationControls settingsBtnControls = SettingsRoot.GetComponent<BackButonDestinationControls>();
		settingsBtnControls.PreviousRoot = GetCorrectMainMenu();
		
		SettingsRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		GameManager.Instance.ToSettingsFromMenu();
	}
	
	/// <summary>
	/// Walks the LevelButtons children in hierarchy order, treating child n as level n. For each
	/// button it shows the lock or the label from GameManager's unlock state and the stars from the
	/// acorn count saved in PlayerPrefs. The star total goes into the GoldNuts counter. Each button
	/// pops in after a delay of 0.05 s per index, so button n = 9 waits 0.45 s.
	/// </summary>
	void LevelSelectScreen_SetupFlagsAndNuts()
	{
		Transform levelButtons = LevelSelectRoot.FindChild("LevelButtons");
		
		int n = 0;
		int goldNuts = 0;
		foreach(Transform button in levelButtons)
		{
			Transform lockicon = button.FindChild("Lock");
			Transform label = button.FindChild("Label");
			Transform acIcon = button.FindChild("VelreBexIcon");
			UIButton uiButton = button.GetComponent<UIButton>();
			// Rebinding on every call makes each button target whichever GUIManager the Instance
			// lookup finds.
			uiButton.scriptWithMethodToInvoke = GUIManager.Instance;
			
			bool unLocked = GameManager.Instance.GetIsLevelUnlocked(n);
			lockicon.gameObject.SetActive(!unLocked);
			label.gameObject.SetActive(unLocked);
			
			acIcon.gameObject.SetActive(false);
			
			string starPref = GameManager.Instance.collectedAcornPreferencesPrefix + n;
			// A missing key reads as 0, so a never-played level shows no stars.
			int acornsCollected = PlayerPrefs.GetInt(starPref,0);
			// A level with 2 collected acorns shows Star1 and Star2 and adds 2 to the gold nut
			// total goldNuts; values above 3 still show only three stars and add 3.
			for(int i = 1; i <= 3;i++)
			{
				Transform star = button.FindChild("Star"+i);
				
				bool gotit = acornsCollected >= i;
				star.gameObject.SetActive(gotit);
				if(gotit) goldNuts++;

			}
			button.localScale = new Vector3(0, 0, 1);
			AnimManager.WaitFor(button,0.05f * n);
			AnimManager.ScaleTo(button, new Vector3(0.92f,0.92f,1), 0.5f, EaseFunctions.BackEaseOut);
			n++;
		}
		
		// Total across all levels, at most three per level.
		LevelSelectRoot.FindChild("NutsHolder").FindChild("GoldNuts").FindChild("Collected").GetComponent<SpriteText>().Text = goldNuts.ToString();
	}
	
	public void LevelSelectBackTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		LevelSelectRoot.gameObject.SetActive(false);
		// AnimateMenuFromSplash also calls GameManager.ToMenuFromSplash, so this moves game state
		// back to the menu as well as animating the buttons.
		GetCorrectMainMenu().GetComponent<GUIScreenTransitionIn>().TransitionIn();
		AnimateMenuFromSplash();
	}
	
	public void LevelEndLevelSelectTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		EndGameScreen.gameObject.SetActive(false);
		LevelCompleteRoot.gameObject.SetActive(false);
		
		// The level-select root is switched on directly, without a transition component, before
		// its buttons are set up.
		LevelSelectRoot.gameObject.SetActive(true);
		
		LevelSelectScreen_SetupFlagsAndNuts();
		GameManager.Instance.ToLevelSelectFromGame();
	}
	
	public void PauseLevelSelectTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		HideAllMenus();
		
		LevelSelectRoot.gameObject.SetActive(true);
		
		LevelSelectScreen_SetupFlagsAndNuts();
		GameManager.Instance.ToLevelSelectFromPause();
	}
	
	public void ResumeGameTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		PauseMenuRoot.gameObject.SetActive(false);
		GameManager.Instance.ToGameFromPause();
	}
	
	public void ReplayTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		HideAllMenus();
		GameManager.Instance.ResetLevel();
	}
	
	public void LevelTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		// GameManager decides which level was tapped and whether it can start; for a locked level
		// the select screen stays open.
		bool isLevelUnlocked = GameManager.Instance.LevelTapped();
		if(isLevelUnlocked && LevelSelectRoot != null)
		{
			LevelSelectRoot.gameObject.SetActive(false);
		}
	}
	public void NextLevelTapped()
	{
		// A second tap is ignored until AnimateLevelEnd re-arms the button.
		if(isNextLevelButtonLocked) return;
		isNextLevelButtonLocked = true;
		Debug.Log(this.ToString() + ".NextLevelTapped() : GameManager level is..." + GameManager.Instance.ChosenLevel);
		SFX2DManager.Instance.PlayButtonSFX();
		
		WillShowIngameLoader(true);
		Instance.PlayIrisIn();
		// After a 1 s wait queued on Iris, the chosen callback runs. Level index 17 goes to the
		// end screen; any other index loads the next level.
		AnimManager.WaitFor(Iris, 1);
		if(GameManager.Instance.ChosenLevel == 17)
			AnimManager.Callback(Iris, NextLevelTapped2ToEndScreen);
		else
			AnimManager.Callback(Iris, NextLevelTapped2ToNextLevel);
		
	}
	public void NextLevelTapped2ToEndScreen()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		// AnimateGameEnd reopens the iris and later hides the loader that NextLevelTapped showed.
		AnimateGameEnd();
	}
	public void NextLevelTapped2ToNextLevel()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		GameManager.Instance.ToNextLevel();
	}
	
	
	
	
	public void DemoEndTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		ScanOrBuyAfterDemoRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		didJustFinishDemo = true;
	}
	
	
	public void CreditsTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
	}
	
	public void BuyGameTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		IAPScreenRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	
	
	public void CreditsFromEndTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		// Unlike GetCorrectMainMenu, this ignores didJustFinishDemo, so a locked game always lands
		// on the free main menu.
		if(GameManager.Instance.IsAppCoinScanned())
		{
			MainMenuRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
		else
		{
			
			MainMenuFreeVersionRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
	}
	
	
	public void AnimateLevelEnd()
	{
		// Re-arms the next-level button for this level-complete screen.
		isNextLevelButtonLocked = false;
		HideAllMenus();
		
		LevelCompleteRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		
	}
	
	public void AnimateGameEnd()
	{
		SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxCheeringGreater);
		EndGameScreen.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		PlayIrisOut() ;
		// The loader is hidden 0.5 s after the iris starts opening, through a queue on this
		// manager's own transform. PlaythroughIsComplete runs immediately, not after that wait.
		AnimManager.WaitFor(transform, 0.5f);
		AnimManager.Callback(transform, HideIngameLoaderAfterIrisOut);
		GameManager.Instance.PlaythroughIsComplete();
		
	}
	
	public void PlayInterstitial()
	{
		SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxCheeringSmaller);
		HideAllMenus();
		InterstitialRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		InterstitialRoot.GetComponent<SquirrelInterstitial>().PlayAnimations();
		
		// The interstitial runs for 3 s, then AnimateLevelEnd replaces it with the level-complete
		// screen.
		AnimManager.WaitFor(transform, 3);
		AnimManager.Callback(transform, AnimateLevelEnd);
	}
	
	public void HideIngameLoaderAfterIrisOut()
	{
		WillShowIngameLoader(false);
	}
	
	public void BackToTitleFromAbout()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		Instance.GetCorrectMainMenu().GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	public void BackFromCancelVelreBexScan()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		// Cancelling the confirm screen returns to the screen the player came from: the post-demo
		// screen if the demo just ended, otherwise the free menu.
		if(didJustFinishDemo)
		{
			ScanOrBuyAfterDemoRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
		else
		{
			MainMenuFreeVersionRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		}
	}
	
	public void BackFromBuyFullVersionTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		ScanOrBuyAfterDemoRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
	}
	public void BuyFullVersionTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		Debug.Log(" launch iap purchase ");
		shouldTryToLoadNextLevelAfterPaywall = true;
		if(MyUIManager)
		{
			MyUIManager.blockInput = true;
		}
		// Purchase takes two steps. Init runs first, and only OnInAppPurchaseInitSuccess goes on
		// to request the product.
		InAppPurchaseManager.Instance.Init(kIAPPublicKey, OnInAppPurchaseInitSuccess, OnInAppPurchaseInitFailure);
	}
	
	public void OnInAppPurchaseInitSuccess()
	{		
		Debug.Log("SuccessfulInit of inapppurchase");
		
		InAppPurchaseManager.Instance.BuyProduct(kProductID, OnInAppPurchaseSuccess, OnInAppPurchaseFailure, OnInAppPurchaseCanceled);
		
		// Input is released as soon as BuyProduct has been requested, without waiting for the
		// purchase result.
		if(MyUIManager)
		{
			MyUIManager.blockInput = false;
		}
	}
	
	public void OnInAppPurchaseInitFailure(string msg)
	{
		Debug.Log("FailedInit of inappurchase : " + msg);
		if(MyUIManager)
		{
			MyUIManager.blockInput = false;
		}
	}
	
	public void OnInAppPurchaseSuccess()
	{
		Debug.Log("Successful purchase!  Game unlocked!");
		// Same unlock call as the watermark path, followed by the full main menu.
		GameManager.Instance.AppCoinHasBeenValidated();
		Debug.Log("Try going to next level? " + shouldTryToLoadNextLevelAfterPaywall);
		Instance.ShowMainMenu();
		shouldTryToLoadNextLevelAfterPaywall = false;
	}
	
	public void OnInAppPurchaseFailure(string msg)
	{
		Debug.Log("Failed to purchase!  Game still locked! \n " + msg);
		shouldTryToLoadNextLevelAfterPaywall = false;
	}
	
	public void OnInAppRestoreFailure(string msg)
	{
		Debug.Log("Failed to restore!  Game still locked! \n " + msg);
	}
	
	public void OnInAppPurchaseCanceled()
	{
		Debug.Log("IAP Canceled.");
		shouldTryToLoadNextLevelAfterPaywall = false;
	}
		
	public void RestoreFullVersionTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		
		Debug.Log(" launch iap restore ");
		if(MyUIManager)
		{
			MyUIManager.blockInput = true;
		}
		// Restore follows the same init-then-act chain as purchase. Input is released once
		// RestoreTransactions has been requested, and a failed init reuses the purchase init
		// failure handler.
		InAppPurchaseManager.Instance.Init(kIAPPublicKey, delegate {
			InAppPurchaseManager.Instance.RestoreTransactions(kProductID, delegate {
				Debug.Log("Successful restore purchase  Game unlocked!");
				
				GameManager.Instance.AppCoinHasBeenValidated();
				Instance.ShowMainMenu();
				shouldTryToLoadNextLevelAfterPaywall = false;
			}, delegate(string error) {
				Debug.Log("error in restoring purchase: " +error);
			});
			
			if(MyUIManager)
			{
				MyUIManager.blockInput = false;
			}
		}, OnInAppPurchaseInitFailure);
		// Runs right after Init is requested, before any of the callbacks above fire.
		shouldTryToLoadNextLevelAfterPaywall = false;
	}
	
	public void AboutGameTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		HideAllMenus();
		
		AboutGameRoot.GetComponent<BackButonDestinationControls>().PreviousRoot = GetCorrectMainMenu();
		AboutGameRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		AboutGameRoot.gameObject.SetActive(true);
	}
	
	public void TOUTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		// Each link handler from here down plays the button sound and opens a fixed page through
		// EtceteraAndroid.showWebView, leaving the menu state unchanged.
		EtceteraAndroid.showWebView("http://www.gamestudio.example/app/terms/nuttputt");
	}
	public void FAQTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://www.gamestudio.example/app/faq/nuttputt");
	}
	public void EmailTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://www.gamestudio.example/app/register/nuttputt");
	}
	public void AboutVelreBexTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://www.gamestudio.example/");
	}
	public void StuntBugsTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://play.google.com/store/apps/details?id=com.velrebexgames.stuntbugs");
	}
	public void ScoopNinjaTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://play.google.com/store/apps/details?id=com.velrebexgames.scoopninja");
	}
	public void CakeTowerTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://play.google.com/store/apps/details?id=com.velrebexgames.caketower");
	}
	public void PeasAndCarrotsTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://play.google.com/store/apps/details?id=com.velrebexgames.peasandcarrots");
	}
	public void SquirrelNuttTappedTapped()
	{
		SFX2DManager.Instance.PlayButtonSFX();
		EtceteraAndroid.showWebView("http://play.google.com/store/apps/details?id=com.velrebexgames.nuttputt");
	}
	
	
	//helpers
	public Transform GetCorrectMainMenu()
	{
		// An unlocked game always returns the full menu. For a locked game, the post-demo flag
		// chooses ScanOrBuyAfterDemoRoot over the free menu. Help, Settings and About store this
		// result as their back destination.
		if(GameManager.Instance.IsAppCoinScanned())
		{
			return MainMenuRoot;
		}
		else
		{
			if(didJustFinishDemo)
			{
				return ScanOrBuyAfterDemoRoot;
			}
			else
			{
				return MainMenuFreeVersionRoot;
			}
		}
	}
}
