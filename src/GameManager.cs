/*
 * Runs the acorn-shooting game's flow and per-hole state from one scene object, and keeps progress
 * in PlayerPrefs. Start chooses the full or free menu from a stored flag, then
 * SetupInitialGameState hides the gameplay objects. A level is loaded in a chain: LoadLevelAsync
 * tears down the current level and starts a coroutine that waits, loads the scene additively, then
 * goes through MakeCallToStartLevel and MakeCallToStartLevel2 to StartLevel. Touch input goes to
 * SelectorInput for aiming and firing and to MouseInput for camera panning; a shot goes through
 * MakeShot and later ReadyForNewShot, which counts the stroke. CurrentState, Time.timeScale and
 * CameraResetTimer are shared by all of these paths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
		/// <summary>
		/// PlayerPrefs key that holds 1 once the AppCoin check has passed. Start reads it and
		/// AppCoinHasBeenValidated writes it.
		/// </summary>
		public static string IS_APPCOIN_SCANNED_KEY = "isAppCoinScanned";
		/// <summary>
		/// Cached copy of the stored flag. It chooses the full or free main menu in Start and
		/// QuitToTitle, and it gates CheckForPayWall.
		/// </summary>
		private bool isAppCoinScanned;
		
  	public Transform WorldRoot;
		/// <summary>
		/// Searches the scene by path on every read and returns null when no "Managers/GameManager"
		/// object exists, so each access pays the cost of a GameObject.Find.
		/// </summary>
		public static GameManager Instance
		{
				get
				{
						GameObject go = GameObject.Find("Managers/GameManager");
      			
						if (go == null)
								return null;
	         
						return go.GetComponent<GameManager>();
				}
		}		
		/// <summary>
		/// Destroys "Managers2" and "Scaler2" only when "Managers2" is found, then unloads assets
		/// that are no longer referenced.
		/// </summary>
		private void Awake()
		{
				GameObject managers2 = GameObject.Find("Managers2");
				GameObject scaler2 = GameObject.Find("Scaler2");
				
				if (managers2 != null)
				{
						Destroy(managers2);
						Destroy(scaler2);
						
						Resources.UnloadUnusedAssets();
				}
		}
		
		void Start()
		{
				// setting the inits for rotations for the screen
        Screen.autorotateToPortrait = true;
        // Only the two portrait orientations may auto-rotate; both landscape ones are switched
        // off.
        Screen.autorotateToPortraitUpsideDown = true;
				Screen.autorotateToLandscapeLeft = false;
				Screen.autorotateToLandscapeRight = false;
		
				// Checking the paywall member status of the user
				isAppCoinScanned = PlayerPrefs.GetInt(IS_APPCOIN_SCANNED_KEY, 0) == 1 ? true : false;
				// A missing key reads as 0, and any value other than 1 counts as not scanned.
				if (isAppCoinScanned == true)
				{
						// Member
						GUIManager.Instance.ShowMainMenu();
				}
				else
				{
						// Not a member
						GUIManager.Instance.ShowMainMenuFreeVersion();
				}
				
			  // Level index 0 is marked unlocked on every start, stored as the string form of true
			  // ("True").
			  PlayerPrefs.SetString(levelUnlockedPrefix + 0.ToString(), true.ToString());
				Debug.Log("GameManager Start called");
				// Replaces the array from the field initializer, so once Start has run, the par
				// for index 2 is 5 rather than 4. Par for hole n is parForLevels[n - 1].
				parForLevels = new int[]{3, 3, 5, 3, 4, 4, 4, 3, 3, 3, 
					3, 3, 3, 3, 4, 3, 3, 5};
				// bool.Parse throws if the stored string is not a boolean. The default "true" and
				// the "True" that ResetGameData writes both parse.
				canShowOnBoarding = bool.Parse(PlayerPrefs.GetString("OnBoarding", "true"));
				// MouseInput receives every pointer event and is used for camera panning;
				// SelectorInput receives only events on the ball selector button.
				UIManager.instance.AddMouseTouchPtrListener(MouseInput);
				BallSelector.GetComponent<UIButton>().AddInputDelegate(SelectorInput);
				
				// An orthographic size of half the screen height gives one world unit per pixel.
				// The division is integer, so a height of 1137 gives 568.
				GUICam.orthographicSize = Screen.height/2;
  		
  			// Scales the world in proportion to a height of 1136 pixels: a 568-pixel screen gives
  			// 0.5 and a 2272-pixel screen gives 2.
  			float scaleObj = (float)Screen.height/1136;
				WorldRoot.localScale = new Vector3(scaleObj,scaleObj,scaleObj);
				
				FinishStartup();
		}
		
		
		void FinishStartup() {
				SetupInitialGameState();
		}
		
		/// <summary>
		/// Records the acorn's parent here, which DestroyCurrentLevel and StartLevel later reparent
		/// the acorn back to. This has to run before either of them.
		/// </summary>
		public void SetupInitialGameState()
		{
				CurrentState = GameState.SplashScreen;
				
				Squirrel.gameObject.SetActive(false);
				BallSelector.gameObject.SetActive(false);
				
				GUICam.gameObject.SetActive(true);
				
				Acorn.gameObject.SetActive(false);
				PowerArrow.gameObject.SetActive(false);
				GameHud.gameObject.SetActive(false);
				PauseButton.gameObject.SetActive(false);
				
				HoleNumber.gameObject.SetActive(false);
				ParNumber.gameObject.SetActive(false);
				StrokeNumber.gameObject.SetActive(false);
				
				// Loading shim
				LoadingScreen.gameObject.SetActive(false);
				
				GUIManager.Instance.SetupInitialMenuState();
				
				GUIManager.Instance.WillShowIngameLoader(false);
				
				originalAcornParent = Acorn.parent;
				
				MusicManager.QueueStartingTrack(MusicManager.Track.TITLE);
		}
		
		/// <summary>
		/// Measures x from the left screen edge in units of Screen.width / sy. With width 640, sy 1
		/// and x 20, the edge is at -320 and the result is -300.
		/// </summary>
		public void RelativeToScreenPoint(Transform trans, float x, float sy) {
				trans.localPosition = new Vector3(-(Screen.width/sy/2) + x, trans.localPosition.y, trans.localPosition.z);
		}
		
  		/// <summary>
  		/// Recurses children first and makes every Rigidbody in the hierarchy kinematic, so physics
  		/// stops moving them.
  		/// </summary>
  		public void TurnOffPhysics(Transform t)
  		{
  				foreach(Transform child in t)
  						TurnOffPhysics(child);
  		
  				Rigidbody rb = t.GetComponent<Rigidbody>();
  		
  				if (rb != null) {
  						rb.isKinematic = true;
  				}
  		}
  
  		/// <summary>
  		/// Mirror of TurnOffPhysics: every Rigidbody in the hierarchy goes back under physics.
  		/// </summary>
  		public void TurnOnPhysics(Transform t)
  		{
  				foreach(Transform child in t)
  						TurnOnPhysics(child);
  		
  				Rigidbody rb = t.GetComponent<Rigidbody>();
  		
  				if (rb != null) {
  						rb.isKinematic = false;
  				}
  		}
  		
  		public Transform GameRoot;
  
  		private Transform originalAcornParent;
  
  		public void DestroyCurrentLevel()
  		{
  				// Moves the acorn back to its recorded parent before the level's children are
  				// destroyed. If it sat under a level object, it would otherwise be destroyed with
  				// that object.
  				if (Acorn && originalAcornParent)
  				{
  						Acorn.parent = originalAcornParent;
  				}
  				
  				this.CurrentLevel = null;
  				// Reset the camera
  				GameCam.transform.GetComponent<SmoothFollow>().Target = null;
  				GameCam.transform.position = new Vector3(0f, 0f, GameCam.transform.position.z);

  				// Children are gathered into a list first, so the loop over LevelsRoot finishes
  				// before any of them is removed.
  				List<GameObject> objectsToDestroy = new List<GameObject>();
  		
  				foreach (Transform t in LevelsRoot)
  				{
  						objectsToDestroy.Add(t.gameObject);
  				}
  				
  				for (int i=objectsToDestroy.Count-1; i>=0; i--)
  				{
  						GameObject o = objectsToDestroy[i];
  				
  						if (o)
  						{
  						  // Destroy takes effect at the end of the frame, so deactivating hides
  						  // the old level at once. It also keeps GameObject.Find("Level") in
  						  // MakeCallToStartLevel from returning the old level, because Find skips
  						  // inactive objects.
  						  o.SetActive(false);
  						}
  						Destroy(o);
  						
  				}
  		}
  
  		public void ToPauseFromGame()
  		{
  				CurrentState = GameState.Paused;
  		
  				GameHud.gameObject.SetActive(false);
  				PauseButton.gameObject.SetActive(false);
  				
  				// A time scale of 0 freezes physics and scaled-time waits until ToGameFromPause
  				// restores it to 1.
  				Time.timeScale = 0f;
  		}
  		
  		public void ToGameFromPause()
  		{
  				CurrentState = GameState.Playing;
  		
  				GameHud.gameObject.SetActive(true);
  				PauseButton.gameObject.SetActive(true);
  		    Time.timeScale = 1f;
  		}
  		
  		public List<String> Levels = new List<String>();
  
  		/// <summary>
  		/// Maps the focused button's buttonID to an index in Levels; when nothing matches, index 0
  		/// is used. Returns true only when the load was started.
  		/// </summary>
  		public bool LevelTapped()
  		{
  				Transform focus = UIManager.instance.FocusTransform;
  				UIButton button = focus.GetComponent<UIButton>();
  				string buttonID = button.buttonID;
  				
  				Debug.Log("buttonID : " + buttonID);
  				
  				consecutiveOnParCount = 0;
  		
  				int chosenLevel = 0;
  		
  				for (int k = 0; k < Levels.Count; k++) {
  						string levelName = Levels[k];
  						Debug.Log(" LEVEL NAME : " +levelName );
  						if (levelName.Equals(buttonID)) {
  								chosenLevel = k;
  								break;
  						}
  				}
  				
  				this.ChosenLevel = chosenLevel;
  
  				if (GetIsLevelUnlocked(this.ChosenLevel))
  				{
  						LoadLevelAsync();
  						return true;
  				}
  				else
  				{
  						Debug.Log("level " + chosenLevel + " is locked");
  				}
  				
  				return false;
  		}
  		
  		
  		/// <summary>
  		/// Starts a fresh course: clears stored strokes, acorns and current scores, and falls back
  		/// to index 0 if "Level-a" is not in Levels. It also restores Playing and time scale 1 in
  		/// case it is called from a paused state.
  		/// </summary>
  		public bool StartGameFromLevel1()
  		{
  				string button = "Level-a";
  				
  				ResetStrokesForTheCourseToZero();
  				ResetAllAcornsCollected();
  				ResetTotalScoreForLevelsToZero();
  		
  				Debug.Log("buttonID : " + button);
  				
  				consecutiveOnParCount = 0;
  		
  				int chosenLevel = 0;
  		
  				for (int k = 0; k < Levels.Count; k++) {
  						string levelName = Levels[k];
  						Debug.Log(" LEVEL NAME : " +levelName );
  						if (levelName.Equals(button)) {
  								chosenLevel = k;
  								break;
  						}
  				}
  				
  				this.ChosenLevel = chosenLevel;
  				CurrentState = GameState.Playing;
  				Time.timeScale = 1f;
  
  				if (GetIsLevelUnlocked(this.ChosenLevel))
  				{
  						LoadLevelAsync();
  						return true;
  				}
  				else
  				{
  						Debug.Log("level " + chosenLevel + " is locked");
  				}
  				
  				return false;
  		}
  
  		public void ToLevelSelectFromGame()
  		{
  				CurrentState = GameState.LevelSelect;
  	
  				GameHud.gameObject.SetActive(false);
  				PauseButton.gameObject.SetActive(false);
  				
  				MusicManager.Instance.PlayMusic(MusicManager.Track.TITLE);
  				
  				DestroyCurrentLevel();
  		}
  		
  		public void ToLevelSelectFromMenu()
  		{
  				CurrentState = GameState.LevelSelect;
  				DestroyCurrentLevel();
  				
  				MusicManager.Instance.PlayMusic(MusicManager.Track.TITLE);
  		}
  		
  		public void ToLevelSelectFromPause()
  		{
  				CurrentState = GameState.LevelSelect;
  				// Pausing set the time scale to 0; restoring it here lets the load's
  				// WaitForSeconds and physics run again.
  				Time.timeScale = 1f;
  				
  				DestroyCurrentLevel();
  				
  				MusicManager.Instance.PlayMusic(MusicManager.Track.TITLE);
  		}
  		
  		/// <summary>
  		/// Tears down the level and shows the same full or free menu that Start picks.
  		/// </summary>
  		public void QuitToTitle()
  		{
  				DestroyCurrentLevel();
  				
  				Time.timeScale = 1;
  				
  				if (isAppCoinScanned == true)
  				{
  						GUIManager.Instance.ShowMainMenu();
  				}
  				else
  				{
  						GUIManager.Instance.ShowMainMenuFreeVersion();
  				}
  				
  				MusicManager.Instance.PlayMusic(MusicManager.Track.TITLE);
  		}
  
  		public void ToSettingsFromMenu()
  		{
  		}
  		
  		public void ToNextLevel()
  		{
  				hasShotHitHole = false;
  				
  				// The acorn texture shrinks to 0.25 while loading; StartLevel later sets its play
  				// scale. Levels must have an entry at the incremented ChosenLevel for the load to
  				// work.
  				Transform textureAcorn = Acorn.FindChild("acorn2/Circle_001");
  				
  				textureAcorn.localScale = new Vector3(0.25f, 0.25f, 0.25f);
  		
  				ChosenLevel++;
  				LoadLevelAsync();
  		}
  		
  		/// <summary>
  		/// Parks the acorn far off at x 10000 so it can't be seen while the next level loads.
  		/// </summary>
  		public void LoadLevelAsync()
  		{
  				hasShotHitHole = false;
  				
  				DestroyCurrentLevel();
  				
  				Acorn.position = new Vector3(10000f, 0f, -99f);
  				
  				GUIManager.Instance.WillShowIngameLoader(true);
  				
  				StartCoroutine(LoadLevelAsync2());
  		}
  		
  		/// <summary>
  		/// WaitForSeconds runs on scaled time, so the two-second wait stalls while the time scale
  		/// is 0. That is why ResetLevel and StartGameFromLevel1 set it to 1 first.
  		/// </summary>
  		private IEnumerator LoadLevelAsync2()
  		{
  				Squirrel.gameObject.SetActive(false);
  				
  				Resources.UnloadUnusedAssets();
  				
  				yield return new WaitForSeconds(2F);

						Application.LoadLevelAdditive(Levels[ChosenLevel]);
  				
  				// LoadLevelAdditive finishes at the end of the frame, so waiting one frame ensures
  				// the new "Level" object exists before MakeCallToStartLevel looks it up.
  				yield return 0;
  		
  				MakeCallToStartLevel();
  		}
  
  		public void MakeCallToStartLevel()
  		{
  				hasShotHitHole = false;
  				
  				// Finds the freshly loaded root by the name "Level" and places it at the origin of
  				// LevelsRoot, where DestroyCurrentLevel will find it later. Every level except
  				// index 0 first snaps the camera to its flag.
  				CurrentLevel = GameObject.Find("Level").transform;
  				CurrentLevel.parent = LevelsRoot;
  		
  				CurrentLevel.localPosition = Vector3.zero;
  		
  				if (ChosenLevel != 0)
  				{
  						SnapCameraToFlag();
  				}
  				
  				GUIManager.Instance.PlayIrisOut();
  				// Asks AnimManager to wait 0.8 seconds on this transform, then call
  				// MakeCallToStartLevel2, which hides the loader and starts the level.
  				AnimManager.WaitFor(transform, 0.8f);
  				AnimManager.Callback(transform, MakeCallToStartLevel2);
  		}
  		
  		public void MakeCallToStartLevel2()
  		{
  				hasShotHitHole = false;
  				GUIManager.Instance.WillShowIngameLoader(false);
  				
  				StartLevel(ChosenLevel,0);
  		}
  
  		// Chosen level
  		public int ChosenLevel;
  		// Par for this level
  		public int Par;
  		// strokes taken so far on level
  		public int Strokes;
  		// the place where we respawn after a shot
  		public Vector3 lastAcornPosition;
  		/// <summary>
  		/// Euler angles of the acorn at launch, recorded in MakeShot.
  		/// </summary>
  		public Vector3 lastAcornEulers;
  		/// <summary>
  		/// Stored in the local space of the acorn's parent. MakeShot sets it to the launch spot,
  		/// ActivateWaterHazard may replace it, and RestoreAcornToPositionAndRotation moves the
  		/// acorn there.
  		/// </summary>
  		public Vector3 acornRespawnPosition;
  		/// <summary>
  		/// Reset to 0 in StartLevel. ShotHitHole stores it only if it beats the stored value, and
  		/// OnKudosComplete compares it with 3.
  		/// </summary>
  		public int goldenAcornsCollected;
  		/// <summary>
  		/// Cleared when a level is chosen, a course starts or a level is reset.
  		/// </summary>
  		public int consecutiveOnParCount;
  
  		public bool canShowOnBoarding;
  
  		/// <summary>
  		/// Set by ShotHitHole and cleared on every load step. OnKudosComplete acts only while it is
  		/// true.
  		/// </summary>
  		public bool hasShotHitHole;
  
  		private bool _isMusicMute;
  		private bool _isSFXMute;
  
  		/// <summary>
  		/// Unmuted volume is 0.4. If no MusicManager exists yet, the value is still stored, and
  		/// OnMusicManagerStart applies it later.
  		/// </summary>
  		public bool IsMusicMute
  		{
  				get { return _isMusicMute; }
  				set
  				{
  						_isMusicMute = value;
  						
  						if (MusicManager.Instance)
  						{
  								MusicManager.Instance.SetVolume(value ? 0f : 0.4f);
  						}
  						else
  						{
  								Debug.LogWarning("No Music Manager exists to mute.");
  						}
  				}
  		}
  
  		/// <summary>
  		/// Besides the 2D effects volume, this also sets every VolumeMuter in the current level. A
  		/// newly loaded level is synced in AfterStartLevelCameraPanning.
  		/// </summary>
  		public bool IsSFXMute
  		{
  				get { return _isSFXMute; }
  				set
  				{
  						Debug.Log("set issfxmute " + value);
  						_isSFXMute = value;
  						
  						if (SFX2DManager.Instance)
  						{
  								SFX2DManager.Instance.SetVolume(value ? 0f : 0.4f);
  						}
  						else
  						{
  								Debug.LogWarning("No sfx2dmaanger exists to mute.");
  						}
  						
  						if (CurrentLevel != null)
  						{
  								VolumeMuter[] childrenMuters = CurrentLevel.GetComponentsInChildren<VolumeMuter>();
  								foreach (VolumeMuter muter in childrenMuters)
  								{
  										muter.IsMute = value;
  								}
  						}
  				}
  		}
  
  		/// <summary>
  		/// Reads and writes PlayerPrefs directly on each access; nothing is cached.
  		/// </summary>
  		public bool HasSeenHelpBeforeDemo
  		{
  				get { return PlayerPrefs.GetInt("snp_hasSeenHelpBeforeDemo", 0) == 1; }
  				set { PlayerPrefs.SetInt("snp_hasSeenHelpBeforeDemo", value ? 1 : 0); }
  		}
  
  		public bool HasSeenHelpBeforeUnlockedGame
  		{
  				get { return PlayerPrefs.GetInt("snp_hasSeenHelpBeforeUnlockedGame", 0) == 1; }
  				set { PlayerPrefs.SetInt("snp_hasSeenHelpBeforeUnlockedGame", value ? 1 : 0); }
  		}
  
  		/// <summary>
  		/// Runs the setter again so a mute state set before the manager existed reaches it.
  		/// </summary>
  		public void OnMusicManagerStart(MusicManager musicManager)
  		{
  				IsMusicMute = _isMusicMute;
  		}
  
  		public void OnSFX2DManagerStart(SFX2DManager sfx2DManager)
  		{
  				// Same pattern as OnMusicManagerStart, for the 2D effects manager.
  				IsSFXMute = _isSFXMute;
  		}
  
  		/// <summary>
  		/// Reloads the same ChosenLevel from scratch, with time scale back to 1 so the load's wait
  		/// can finish.
  		/// </summary>
  		public void ResetLevel()
  		{
  				consecutiveOnParCount = 0;
  				CurrentState = GameState.Playing;
  				Time.timeScale = 1f;
  				LoadLevelAsync();
  		}
  		
  		public void StartLevel(int level, int stage)
  		{
  				Debug.Log("starting level " + level.ToString());
  				
  				// level must be a valid index into parForLevels, which has 18 entries (0–17).
  				Par = parForLevels[level];
  				goldenAcornsCollected = 0;
  				
  				Strokes = 0;
  				StrokeNumber.Text = Strokes.ToString();
  		
  				canShowFrustratedKudos = true;
  		
  				
  				
  				// The acorn won't report that it is ready while the camera pans; FollowAcorn sets
  				// this back to true after the pan.
  				Acorn.GetComponent<Acorn>().willCallReadyForNewShot = false;
  				
  				Acorn.parent = originalAcornParent;
  				
  				
  				Transform textureAcorn = Acorn.FindChild("acorn2/Circle_001");
  				
  				float defaultAcornScale = 0.2567090f;
  				
  				textureAcorn.localScale = new Vector3(defaultAcornScale, defaultAcornScale, defaultAcornScale);
  				
  				MusicManager.Instance.PlayMusic(MusicManager.Track.IN_GAME);	
  				
  				GameCam.gameObject.SetActive(true);
  				CurrentLevel.gameObject.SetActive(true);
  		    Acorn.gameObject.SetActive(true);
  		    BallSelector.gameObject.SetActive(true);
				    
  				PauseButton.gameObject.SetActive(true);
  				// The pause button starts at local x -100 and slides back to its original position
  				// in 0.35 seconds. The HUD below does the same from x 400.
  				Vector3 origPos = PauseButton.localPosition;
  				PauseButton.localPosition = new Vector3(-100,origPos.y, origPos.z);
  				AnimManager.MoveTo(PauseButton, origPos, 0.35f, EaseFunctions.Linear, Space.Self);
  							
  				Squirrel.gameObject.SetActive(true);
  				
				  // The original position is captured before the HUD is moved off to x 400.
				  origPos = GameHud.localPosition;
  				GameHud.gameObject.SetActive(true);
  				GameHud.localPosition = new Vector3(400,origPos.y, origPos.z);
  				AnimManager.MoveTo(GameHud, origPos, 0.35f, EaseFunctions.Linear, Space.Self);
  				
							Acorn.rigidbody.isKinematic = false;
  				
  				HoleNumber.gameObject.SetActive(true);
  				ParNumber.gameObject.SetActive(true);
  				StrokeNumber.gameObject.SetActive(true);
  				
  				Strokes = 0;
  				StrokeNumber.Text = Strokes.ToString();
  				
  				// Hole numbers shown are one-based, so index 2 displays "3".
  				HoleNumber.Text = (level + 1).ToString();
  				ParNumber.Text = Par.ToString();
  				
  				Transform startingPoint = CurrentLevel.FindChild("StartingPoint");
  				
  				Acorn.rigidbody.velocity = Vector3.zero;
  				
  				// The acorn is placed at the level's StartingPoint child, 60 units lower on z.
  				Acorn.position = new Vector3(startingPoint.position.x, startingPoint.position.y, startingPoint.position.z - 60f);
  				BallSelector.position = new Vector3(Acorn.position.x, Acorn.position.y, BallSelector.position.z);
  				
  				Squirrel.transform.localRotation = Quaternion.identity;
  				// The squirrel stands 90 units left of the acorn and 10 units lower on z than the
  				// selector.
  				Squirrel.transform.localPosition = new Vector3(Acorn.localPosition.x - 90f, Acorn.localPosition.y, BallSelector.localPosition.z - 10f);
  				
  				Debug.Log("Starting Level " + level.ToString());
  				
  				AfterStartLevelCameraPanning();
  		}
  		
  		public void SnapCameraToFlag()
  		{
  				// Copies only x and y from the flag, so the camera keeps its z distance. If the
  				// level has no Flag, the camera is left where it is.
  				Vector3 cameraPos = GameCam.transform.position;
  		
  				Flag flag = CurrentLevel.GetComponentInChildren<Flag>();
  				
  				if (flag)
  				{
  						cameraPos.x = flag.transform.position.x;
  						cameraPos.y = flag.transform.position.y;
  						
  						GameCam.transform.position = cameraPos;
  				}
  		}
  		
  		public void AfterStartLevelCameraPanning()
  		{
   		  SmoothFollow cameraFollow = GameCam.transform.GetComponent<SmoothFollow>();
   			
  				// The camera follows the flag first; after two seconds on the camera's AnimManager
  				// chain, FollowAcorn switches it to the acorn.
  				Flag flag = CurrentLevel.GetComponentInChildren<Flag>();
  				
  				if (flag)
  				{
  						cameraFollow.Target = flag.transform;
  				}
   		
  				AnimManager.WaitFor(GameCam.transform, 2f);
  				AnimManager.Callback(GameCam.transform, FollowAcorn);
  				
  			
  				// A newly loaded level brings its own VolumeMuters, so they are synced with the
  				// current effects mute here.
  				VolumeMuter[] childrenMuters = CurrentLevel.GetComponentsInChildren<VolumeMuter>();
  				foreach (VolumeMuter muter in childrenMuters)
  				{
  						muter.IsMute = IsSFXMute;
  				}
  		}
  		
  		public void FollowAcorn()
  		{
   		  SmoothFollow cameraFollow = GameCam.transform.GetComponent<SmoothFollow>();
   			
   			  cameraFollow.Target = Acorn;
  				// Re-enables ready reports that StartLevel switched off for the camera pan.
  				Acorn.GetComponent<Acorn>().willCallReadyForNewShot = true;
  		}
  
  		// Reference to the Acorn
  		public Transform Acorn;
  		public GameState CurrentState;
  		
  		// Starting the game
  		public void ToMenuFromSplash()
  		{
  				CurrentState = GameState.Menu;
  		}
  		
  		/// <summary>
  		/// Starts at index 0 without clearing stored course data, unlike StartGameFromLevel1.
  		/// </summary>
  		public void ToGameFromMenu()
  		{
  				ChosenLevel = 0;
  				
  				LoadLevelAsync();
  		}
  		
  		// Reference to the game level
  		public Transform CurrentLevel;
  		// Reference to levels - for destroying upon deselecting/quit game
  		public Transform LevelsRoot;
  
  		// Power of our pullback and amount to force the ball therefore
  		public float pullBackPower = 0f;
  		/// <summary>
  		/// Launch force is the unit shot direction times pullBackPower times this value, so a full
  		/// pull applies 70000.
  		/// </summary>
  		public float forceAdjust = 70000f;
  
  		public Transform BallSelector;
  		public Transform PowerArrow;
  		public Transform BlastRing;
  		
  		// Shim
  		public Transform LoadingScreen;
  		public PackedSprite Squirrel;
  		
  		public SpriteText HoleNumber;
  		public SpriteText ParNumber;
  		public SpriteText StrokeNumber;
		
  		public Camera GameCam;
  		public Camera GUICam;
  		public Transform GameTransform;
  
  		public Transform GameHud;
  		public Transform PauseButton;
  
  		// touch guard so we only interpret pressed down once
  		public bool isShotPressed;
  		
  		// position of finger, where it is relative to game camera
  		public Vector3 lastScreenPosOfFingerInverse;
  
  		// vector shot in, pre-compute the power
  		public Vector3 shotVector;
  		
  		/// <summary>
  		/// When false, a release fires the shot at once, without the 0.2-second squirrel animation.
  		/// </summary>
  		public bool willRenderSquirrel = true;
  		
  		public void OnApplicationQuit()
  		{
  				Debug.Log("On Application Quit ");
  				// Flushes pending PlayerPrefs writes to storage.
  				PlayerPrefs.Save();			
  		}
  		
  		public void OnApplicationPause(bool paused)
  		{
  		}
  		
  		public void ShotHitHole()
  		{
  				SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxAcornInHole);
  				// Strokes doesn't yet count the sinking shot, so Strokes + 1 is the hole total.
  				// With par 3 and Strokes 2, the total of 3 gets cheers.
  				Acorn.gameObject.SetActive(false);
  				
  				// Change the color of the balls for the hole celebrations
  				// as white showing another layer out
  				Transform textureAcorn = Acorn.FindChild("acorn2/Circle_001");
  				MeshRenderer renderer = textureAcorn.GetComponent<MeshRenderer>();
  				// sharedMaterial changes the material asset itself, so every renderer using it
  				// turns white and stays white across levels.
  				renderer.sharedMaterial.SetColor("_Color", Color.white);
  				
  				GameHud.gameObject.SetActive(false);
  				PauseButton.gameObject.SetActive(false);
  				
  				if (Strokes + 1 <= Par)
  				{
  						Kudos.Instance.ShowKudosType(Kudos.KudosType.CHEERS);
  						SFX2DManager.Instance.PlayRandomSquirrelCheer();
  				}
  				else
  				{
  						Kudos.Instance.ShowKudosType(Kudos.KudosType.FRUSTRATED);
  						SFX2DManager.Instance.PlayRandomSquirrelFrustration();
  				}
  				
  				// The key is the prefix plus the level index, such as "acornsCollectedInLevel4".
  				// The stored count only rises.
  				string prefName = collectedAcornPreferencesPrefix + ChosenLevel;
  				int prevVal = PlayerPrefs.GetInt(prefName, 0);
  				
  				if (goldenAcornsCollected > prevVal)
  				{
  						PlayerPrefs.SetInt(prefName, goldenAcornsCollected);
  				}
  				
  				Debug.Log("About to record strokes... " + Strokes);
  				// A key that has never been written reads as int.MaxValue, so the first finish on
  				// it is recorded. The stored value is Strokes + 1, the total including the sinking
  				// shot.
  				if (Strokes < PlayerPrefs.GetInt(strokesForTheCoursePrefix + ChosenLevel, int.MaxValue))
  				{
  						PlayerPrefs.SetInt(strokesForTheCoursePrefix + ChosenLevel, Strokes+1);
  				}
  				
  				Debug.Log("set " + prefName + " " + prevVal);
  				
    		hasShotHitHole = true;
  		}
  		
  		/// <summary>
  		/// PRESS shows a zero-length arrow at the acorn and sets CameraResetTimer to infinity, so
  		/// Update leaves the camera alone. DRAG aims the shot, and a release fires it. Input is
  		/// ignored while paused or while a kudos is showing.
  		/// </summary>
  		public void SelectorInput(ref POINTER_INFO info)
  		{
  				if (CurrentState == GameState.Paused
  						||
  						Kudos.Instance.kudosShowing != Kudos.KudosType.NONE) {
  						return;
  				}
  				
  				if (info.evt == POINTER_INFO.INPUT_EVENT.PRESS)
  				{
  						isShotPressed = true;
  						
  						PowerArrow.position = new Vector3(Acorn.position.x, Acorn.position.y, PowerArrow.position.z);
  						PowerArrow.gameObject.SetActive(true);
  						
  						PowerArrow.localScale = Vector3.zero;
  						
  						CameraResetTimer = Mathf.Infinity;
  				}
  				else if (info.evt == POINTER_INFO.INPUT_EVENT.DRAG)
  				{						
  						Vector3 actualPos = Acorn.position;
  						actualPos.z = 0f;
  						
  						Vector3 screenPos = GameCam.WorldToScreenPoint(actualPos);
  						screenPos.z = 0f;
  						
  						// The drag vector runs from the acorn's screen point to the finger. The
  						// arrow angle is its direction plus 90 degrees.
  						shotVector = info.devicePos - screenPos;
  						Vector3 normalizedShotVector = shotVector.normalized;
  						
  						float angleFacing = (float)System.Math.Atan2(normalizedShotVector.y, normalizedShotVector.x)*180.0f/(float)System.Math.PI;
  						angleFacing += 90f;
  						
  						PowerArrow.localRotation = Quaternion.Euler(0f, 0f, angleFacing);
  						
  						// Pull strength is the drag length as a fraction of a quarter of the
  						// screen width, clamped to 0–1. On a 640-wide screen, an 80-pixel drag
  						// gives 0.5.
  						float screenFracDist = Mathf.Abs(shotVector.magnitude) / (Screen.width / 4);
  						screenFracDist = Mathf.Clamp(screenFracDist, 0f, 1f);
  						PowerArrow.localScale = new Vector3(1f, screenFracDist, 0f);
  						
  						pullBackPower = screenFracDist;
  						
  						// Keeps the squirrel on a 90-unit circle around the acorn, rotated by the
  						// arrow's angle.
  						float squirrelPositionX = 90.0f*Mathf.Cos(angleFacing*Mathf.Deg2Rad);
  						float squirrelPositionY = 90.0f*Mathf.Sin(angleFacing*Mathf.Deg2Rad);
  						
  						Squirrel.transform.localPosition = new Vector3(
  								Acorn.localPosition.x - squirrelPositionX, 
  								Acorn.localPosition.y - squirrelPositionY, 
  								BallSelector.localPosition.z - 10f);
  						
  						Squirrel.transform.localRotation = Quaternion.Euler(0f,0f,angleFacing);
  				}
  				else if (info.evt == POINTER_INFO.INPUT_EVENT.TAP 
  						|| info.evt == POINTER_INFO.INPUT_EVENT.RELEASE
  						|| info.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
  				{
  						// Fires only after a PRESS, and only while the squirrel has no pending
  						// AnimManager actions.
  						if (isShotPressed && !AnimManager.Instance.HasActions(Squirrel.transform))
  						{
  								Vector3 actualPos = Acorn.position;
  								actualPos.z = 0f;
  						
  								Vector3 screenPos = GameCam.WorldToScreenPoint(actualPos);
  								screenPos.z = 0f;
  								
  								Debug.Log(info.origPos + " " + screenPos);
  								
  								PowerArrow.gameObject.SetActive(false);
  							
  								lastScreenPosOfFingerInverse = Vector3.zero;
  								// Reflects the finger through the acorn's screen point: with the
  								// acorn at x 100 and the finger at 140, this gives 60.
  								lastScreenPosOfFingerInverse.x = screenPos.x + (screenPos.x - info.devicePos.x);
  								lastScreenPosOfFingerInverse.y = screenPos.y + (screenPos.y - info.devicePos.y);
  								
  								// A pull under 0.3 cancels the shot; ReadyForNewShot(false)
  								// doesn't count a stroke.
  								if (pullBackPower < 0.3f)
  								{
  										// Do nothing, ball has been drawn back too little
  										ReadyForNewShot(false);										
  								}
  								else 
  								{
  										if (pullBackPower < 0.6) {
  												SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxAcornPutt);
  										} else {
  												SFX2DManager.Instance.PlaySFX(SFX2DManager.Instance.sfxAcornDrive);
  										}
  							
  										// Maps the 0.3–1 range onto 0–1, so a pull of 0.65 gives
  										// 0.5 and a full pull gives 1.
  										pullBackPower = (pullBackPower-0.3f)/0.7f;
  										
  										if (willRenderSquirrel)
  										{
  												Squirrel.PlayAnim(0);
  							
  												AnimManager.WaitFor(Squirrel.transform, 0.2f);
  												AnimManager.Callback(Squirrel.transform, WaitForShotAnim);
  										}
  										else
  										{
  												WaitForShotAnim();
  										}
  										BallSelector.gameObject.SetActive(false);
  							
  										// Ends the camera freeze set on PRESS, so Update returns
  										// the camera to the acorn 0.1 seconds later.
  										if (CameraResetTimer == Mathf.Infinity)
  										{
  												CameraResetTimer = 0.1f;
  										}
  										// Put the camera back if we don't touch
  								}
  						}
  				}
  		}
  		
  		public void WaitForShotAnim()
  		{
  				// isShotPressed is cleared only after the shot, so another release can't fire
  				// again while the squirrel animation runs.
  				MakeShot();
  				isShotPressed = false;
  		}
  
  		public void MakeShot()
  		{						
  				// Lifts the position and rotation freeze that ReadyForNewShot applied.
  				Acorn.rigidbody.constraints = RigidbodyConstraints.None;
  				Acorn.rigidbody.freezeRotation = false;
  				
  				// The launch spot becomes the respawn point, so a water hazard with no respawn
  				// transform returns the acorn here.
  				acornRespawnPosition = lastAcornPosition = Acorn.localPosition;
  				lastAcornEulers = Acorn.localEulerAngles;
  				
  				// The force points opposite to the drag, so pulling the finger away launches the
  				// acorn the other way.
  				Vector3 shotVec = new Vector3(shotVector.normalized.x * -1f, shotVector.normalized.y * -1f, shotVector.z);
  				
  				Acorn.rigidbody.AddForce(shotVec * (pullBackPower * forceAdjust));
  				PowerArrow.gameObject.SetActive(false);
  				BallSelector.gameObject.SetActive(false);
  			  
  				Acorn.GetComponent<Acorn>().BallIsShot = true;
  				Acorn.GetComponent<Acorn>().TimeUntilTest = 0.5f;

  				BlastRing.position = Acorn.position;
  				BlastRing.GetComponent<BlastRing>().ShowBlast();
  				
  				pullBackPower = 0;
  				
  		}
  		
  		public bool canShowFrustratedKudos = true;
  		
  		/// <summary>
  		/// True means a real shot has finished: the stroke is counted and the squirrel and selector
  		/// come back. False means a weak pull was cancelled, and no stroke is counted. Either way,
  		/// the acorn ends up frozen in place.
  		/// </summary>
  		public void ReadyForNewShot(bool shouldMoveSquirrelAndSelector)
  		{
  				Debug.Log("Ball is ready for new shot " + Strokes + " " + canShowFrustratedKudos);
  				
  				if (shouldMoveSquirrelAndSelector)
  				{
  				  isShotPressed = false;
  				
  						Strokes++;
  						
  				  StrokeNumber.Text = Strokes.ToString();
  				
  						// Shimmer selector back in
  						ScaleInBallSelector();
  			
  				  Squirrel.gameObject.SetActive(willRenderSquirrel);
  				  
  				  Squirrel.transform.localPosition = new Vector3(Acorn.localPosition.x - 90, Acorn.localPosition.y, BallSelector.localPosition.z - 10);
  				
          Squirrel.transform.localRotation = Quaternion.identity;
  				
  						AnimManager.ScaleTo(BallSelector, Vector3.one, 0.2f, EaseFunctions.Linear);
  							
  				}
  				
  				// Shows at most once per level, once the counted strokes pass par; with par 3,
  				// that happens after the fourth stroke.
  				if (canShowFrustratedKudos && Strokes > Par)
  				{
  						Kudos.Instance.ShowKudosType(Kudos.KudosType.FRUSTRATED);
  						
  						canShowFrustratedKudos = false;
  						
  						isShotPressed = true;
  						PowerArrow.gameObject.SetActive(false);
  						BallSelector.gameObject.SetActive(false);
  						SFX2DManager.Instance.PlayRandomSquirrelFrustration();
  				}
  				else
  				{
  				  // Otherwise, the camera returns to the acorn 0.16 seconds later and aiming is
  				  // allowed again.
  				  Acorn.rigidbody.isKinematic = false;
  				
          // Put the camera back
  				  CameraResetTimer = 0.16f;
  						
  						isShotPressed = false;
  				}
  				
  				Acorn.localEulerAngles = Vector3.zero;
  				// The acorn stays frozen until MakeShot clears these constraints.
  				Acorn.rigidbody.constraints = RigidbodyConstraints.FreezePosition;
  				Acorn.rigidbody.freezeRotation = true;
  		}
  		
  		public void ScaleInBallSelector()
  		{
  				// The selector is hidden at zero scale on the acorn and reappears 0.16 seconds
  				// later with a back-ease scale-in.
  				BallSelector.gameObject.SetActive(false);
  				BallSelector.position = new Vector3(Acorn.position.x, Acorn.position.y, BallSelector.position.z);
  				BallSelector.localScale = Vector3.zero;
  				
  				StartCoroutine("CoroutineScaleInBallSelector");
  		}
  		
  		private IEnumerator CoroutineScaleInBallSelector()
  		{
  				yield return new WaitForSeconds(0.16f);
  				
  				BallSelector.gameObject.SetActive(true);
  				AnimManager.ScaleTo(BallSelector, Vector3.one, 0.33f, EaseFunctions.BackEaseOut);
  		}
  
  		public void ReadyForNewShot()
  		{
  				ReadyForNewShot(true);
  		}
  		
  		/// <summary>
  		/// Infinity means the reset is suspended while aiming. A positive value counts down in
  		/// Update, and the camera follows the acorn again once it drops below 0.
  		/// </summary>
  		public float CameraResetTimer = 0f;
  		
  		/// <summary>
  		/// TopLeftCorner holds the lowest x and highest y, and BottomRightCorner the highest x and
  		/// lowest y, for the camera pan.
  		/// </summary>
  		public Vector2 TopLeftCorner;
  		public Vector3 BottomRightCorner;
  
  		public void MouseInput(POINTER_INFO info)
  		{
  				if (CurrentState == GameState.Paused
  						||
  						Kudos.Instance.kudosShowing != Kudos.KudosType.NONE
  						||
  						info.evt == POINTER_INFO.INPUT_EVENT.NO_CHANGE
  						)
  				{
  						return;
  				}
  				
  				// A drag on the game camera pans only when the camera has no AnimManager actions,
  				// no aim is in progress, the acorn isn't in flight and the selector doesn't have
  				// focus.
  				if (info.evt == POINTER_INFO.INPUT_EVENT.DRAG
  						&& info.camera == GameCam)
  				{
  						Acorn acornComp = Acorn.GetComponent<Acorn>();
    					if (!AnimManager.Instance.HasActions(GameCam.transform) 
    					&& !isShotPressed
    					&& !acornComp.BallIsShot)
    					{
    							if (UIManager.instance.FocusTransform != BallSelector)
    							{
    								Vector3 localPos = GameCam.transform.localPosition;
    								
    								// The camera moves opposite to the finger delta, so the view
    								// appears to follow the finger.
    								localPos += -1f * info.inputDelta;
    								
    								localPos.x = Mathf.Clamp(localPos.x, TopLeftCorner.x, BottomRightCorner.x);
    								localPos.y = Mathf.Clamp(localPos.y, BottomRightCorner.y, TopLeftCorner.y);
    								
    								GameCam.transform.localPosition = localPos;
   
    								SmoothFollow cameraFollow = GameCam.transform.GetComponent<SmoothFollow>();

    								// Detaches the follow target and lets Update reattach it to
    								// the acorn two seconds after the last drag.
    								cameraFollow.Target = null;
    								
    								CameraResetTimer = 2f;
    							}
    					}
  				}
  		}
  		
  		public void ActivateWaterHazard(Transform pRespawnPosition)
  		{
  				if (pRespawnPosition != null)
  				{
  						// Converts the respawn point to world space, then into the acorn parent's
  						// local space, so it matches how RestoreAcornToPositionAndRotation uses
  						// Acorn.localPosition. A null respawn keeps the launch spot.
  						acornRespawnPosition
  								= pRespawnPosition.parent.TransformPoint(
  										pRespawnPosition.localPosition
  								);										
  										
  						acornRespawnPosition
  								= this.Acorn.parent.InverseTransformPoint(
  										acornRespawnPosition
  								);
  								
  				}																
  				
  				Acorn acorn = Acorn.GetComponent<Acorn>();
  				acorn.willElapseTimeToTest = false;
  				
  				acorn.waterSplash.GetComponent<ParticleSystem>().Clear();
  				
  				// Registers three AnimManager wait-and-callback steps on the acorn: the splash,
  				// the frustrated kudos, then the restore.
  				AnimManager.WaitFor(Acorn, 0.06f);
  				AnimManager.Callback(Acorn, PlaySplashAnimation);
  				
  				AnimManager.WaitFor(Acorn, 1f);
  				AnimManager.Callback(Acorn, FrustratedOnWaterHazard);
  				
  				AnimManager.WaitFor(Acorn, 3f);
  				AnimManager.Callback(Acorn, RestoreAcornToPositionAndRotation);
  		}
  		
  		public void FrustratedOnWaterHazard()
  		{
   			  Kudos.Instance.ShowKudosType(Kudos.KudosType.FRUSTRATED);
   			  
						SFX2DManager.Instance.PlayRandomSquirrelFrustration();
						// Turning this off keeps ReadyForNewShot, run after the restore, from
						// showing a second frustrated kudos on the same level.
						canShowFrustratedKudos = false;
  		}
  		
  		public void PlaySplashAnimation()
  		{
  				// Made kinematic so the hidden acorn stops falling while the splash plays.
  				Acorn.rigidbody.isKinematic = true;
						Acorn acornComp = Acorn.GetComponent<Acorn>();
						acornComp.SetVisibility(false);
						
						acornComp.waterSplash.GetComponent<ParticleSystem>().Play();
						acornComp.waterSplash.audio.Play();
  		}
  
  		public void OnKudosComplete(Kudos.KudosType pKudosType)
  		{
  				// Acts only when the kudos came from sinking the hole. Level index 18 takes the
  				// interstitial or game-end path instead of the score display.
  				if (hasShotHitHole) {
  						if (ChosenLevel != 18) {
  								GUIManager.Instance.PreLevelEndScoreDisplayRoot.GetComponent<PreLevelEndScoreDisplay>().ShowTotalScore();
  						}
  						else {
    						Debug.Log("Interstitial ? " +
    								goldenAcornsCollected + " " +
    								Strokes + " " +
    								Par
    								);
  								
   					  // The interstitial needs all 3 golden acorns and a finish at or under par.
   					  // Strokes here still excludes the sinking stroke, so Strokes + 1 is the total.
   					  if (goldenAcornsCollected == 3
   							&& Strokes + 1 <= Par)
   					  {
   							GUIManager.Instance.PlayInterstitial();
   					  }
   					  else
   					  {
   							GUIManager.Instance.AnimateGameEnd();
   					  }
  						}
    				// Unlock next level!
    				PlayerPrefs.SetString(levelUnlockedPrefix + (ChosenLevel+1).ToString(), true.ToString());
  				}
  		}
		
		/// <summary>
		/// Sets the local respawn position first, then forces world z to -90. It ends by calling
		/// ReadyForNewShot(true), so the hazard shot is counted as a stroke.
		/// </summary>
		private void RestoreAcornToPositionAndRotation()
		{
				Acorn acorn = Acorn.GetComponent<Acorn>();
				acorn.SetVisibility(true);
				acorn.willElapseTimeToTest = true;
				acorn.BallIsShot = false;
				
				Acorn.localPosition = acornRespawnPosition;
				Vector3 actualPos = Acorn.position;
				actualPos.z = -90f;
				Acorn.position = actualPos;

				Acorn.localEulerAngles = Vector3.zero;
				
				Acorn.rigidbody.velocity = Vector3.zero;
				Acorn.rigidbody.angularVelocity = Vector3.zero;

				Acorn.rigidbody.angularDrag = 0;
				
				BallSelector.position = new Vector3(
						Acorn.position.x, Acorn.position.y, BallSelector.position.z);
						
				ReadyForNewShot();
		}
		
		public void ResetGameData()
		{
				// Deletes every key, including the AppCoin flag and stored unlocks. It rewrites
				// "OnBoarding" so Start's bool.Parse receives "True". The cached isAppCoinScanned
				// keeps its value until the next Start.
				PlayerPrefs.DeleteAll();
			  PlayerPrefs.SetString("OnBoarding", true.ToString());
		}
		
		public string collectedAcornPreferencesPrefix = "acornsCollectedInLevel";
    
  		/// <summary>
  		/// Covers level indices 0–17.
  		/// </summary>
  		public void ResetAllAcornsCollected()
  		{
  				for (int i = 0; i < 18; ++i)
  				{
    					PlayerPrefs.SetInt(collectedAcornPreferencesPrefix +
      							i.ToString(), 0);	
  				}
  		}
  
  		/// <summary>
  		/// Sums the stored acorn counts for indices 0–17; keys that are missing count as 0.
  		/// </summary>
  		public int GetAllAcornsCollected()
  		{
  				int acornTally = 0;
  				int a = 0;
  				for (; a < 18; a++)
  				{
    						acornTally += PlayerPrefs.GetInt(collectedAcornPreferencesPrefix +
      							a.ToString(), 0);	
  				}
  				return acornTally;
  		}
  		
  		
  		public bool CheckForPayWall()
  		{
  				Debug.Log("CheckForPaywall Chosen Level : " + ChosenLevel + " isAppCoinScanned : " + isAppCoinScanned);
  				// Only level index 3 is gated, and only while the AppCoin flag is false.
  				if (ChosenLevel == 3 && isAppCoinScanned == false)
  				{
  						return true;
  				}
  				else
  				{
  						return false;						
  				}
    	}
		
		
		public int BestTotalStrokes
		{
				// The key name comes from the bestTotalStrokes field; it reads 0 if never set.
				get { return PlayerPrefs.GetInt(bestTotalStrokes, 0); }
				set { PlayerPrefs.SetInt(bestTotalStrokes, value); }
		}
		
  		public string bestTotalStrokes = "bestTotalStrokes";
		
		public int GetTotalScoreForAllLevels()
    {
				// Reads the "scoreLevel" keys for numbers 1 through 18. Nothing in this class
				// writes that prefix; RecordScoreForLevel uses "currentScoreLevel".
				string scorePreferencesPrefix = "scoreLevel";
    
      	int totalScore = 0;
      	int a = 1;
      	for (; a <= 18; a++)
      	{
        		totalScore += PlayerPrefs.GetInt(
          			scorePreferencesPrefix + a.ToString(), 0);
      	}
      	return totalScore;
    }  		
  
   		public string strokesForTheCoursePrefix = "strokesForTheCourse";
    
  		public void ResetStrokesForTheCourseToZero()
  		{
  				for (int i = 0; i < 18; ++i)
  				{
    					PlayerPrefs.SetInt(strokesForTheCoursePrefix +
      							i.ToString(), 0);	
  				}
  		}
  		
  		
  		public string[] GetStrokesForTheCourseAsStringArray()
  		{
      		int a = 0;
  				string[] stringArray = new string[18];
      		for (; a < 18; a++)
      		{
 						stringArray[a] = PlayerPrefs.GetInt(
          			strokesForTheCoursePrefix + a.ToString(), 0)
          			.ToString();
          	
          	// A stored 0, whether from never playing a hole or from
          	// ResetStrokesForTheCourseToZero, becomes an empty string so the hole shows blank.
          	if (stringArray[a] == "0")
          	{
          			stringArray[a] = string.Empty;
          	}
      		}
      		return stringArray;
    	}
  
  		public int GetStrokesForTheCourse()
  		{
      		int a = 0;
  				int sum = 0;
      		// Sums the stored strokes for indices 0–17, with missing keys counted as 0.
      		for (; a < 18; a++)
      		{
 						int levelSum = PlayerPrefs.GetInt(
          			strokesForTheCoursePrefix + a.ToString(), 0);
        		
        		sum += levelSum;
      		}
      		return sum;
    	}
  		
   		public void SetStrokesForCurrentHole(int pStrokes)
   		{
   				// Writes the current hole's total without the lower-is-better check that
   				// ShotHitHole applies.
   				PlayerPrefs.SetInt(strokesForTheCoursePrefix +
  			      							ChosenLevel, pStrokes);
   		}
  		
  		/// <summary>
  		/// After Start replaces the table, the sum is 62; with the field initializer's table, it is
  		/// 61.
  		/// </summary>
  		public int GetParForTheCourse()
  		{
  				int sum = 0;
  				foreach (int i in parForLevels)
  				{
  						sum += i;
  				}
  				return sum;
  		}
  
  		/// <summary>
  		/// Same sum as GetParForTheCourse.
  		/// </summary>
  		public int GetTotalParForAllLevels()
  		{
  				int sum = 0;
  				foreach (int i in parForLevels)
  				{
  						sum += i;
  				}
  				return sum;
  		}
  
  		public int[] parForLevels = new int[]{3, 3, 4, 3, 4, 4, 4, 3, 3, 3, 
		                    						3, 3, 3, 3, 4, 3, 3, 5};
  
  		public bool GetIsLevelUnlocked(int level)
  		{
  				// Every index up to 18 counts as unlocked regardless of stored data. Only higher
  				// indices compare the stored string with "True".
  				int numUnlockLevelsAtBeginning = 18;
  				
  				if (level <= numUnlockLevelsAtBeginning)
  				{
  						Debug.Log("Auto unlocking level " + level);
  						return true;
  				}
  				else
  				{
  				  return PlayerPrefs.GetString(levelUnlockedPrefix + level.ToString(), false.ToString()) == true.ToString();
  				}
  		}

  		public string levelUnlockedPrefix = "levelUnlocked";
  		
  		// Rendering score pages
    
    public void RecordScoreForLevel(int score)
    {
        // The key is "currentScoreLevel" plus the zero-based level index.
        PlayerPrefs.SetInt(
            currentScoreLevelPrefix + ChosenLevel, score
        );
    }
    
    /// <summary>
    /// Sums indices 0 through 18 inclusive, which is 19 keys; missing ones count as 0.
    /// </summary>
    public int GetTotalScoreForLevelsInCurrentPlaythrough()
    {
        int a = 0;
    		int totalScore = 0;
    		for (; a <= 18; a++)
    		{
      			totalScore += PlayerPrefs.GetInt(
        				currentScoreLevelPrefix + a, 0
      			);
    		}
    		return totalScore;
    }
  
  		public void ResetTotalScoreForLevelsToZero()
    {
    		for (int a = 0; a <= 18; a++)
    		{
      			// Deletes the keys rather than writing 0, so reads fall back to their default of
      			// 0.
      			PlayerPrefs.DeleteKey(currentScoreLevelPrefix + a);
    		}
    }
  
  public string currentScoreLevelPrefix = "currentScoreLevel";
		
		public bool IsAppCoinScanned() {
				return isAppCoinScanned;
		}
		
    public void AppCoinHasBeenValidated() {
				Debug.Log("AppCoinHasBeenValidated!");
    		// Stores the flag and updates the cache, so QuitToTitle picks the full menu right
    		// away.
    		PlayerPrefs.SetInt(IS_APPCOIN_SCANNED_KEY, 1);
				isAppCoinScanned = true;
    }

  	public void Update()
  	{
    		// Move power arrow with ball
    		PowerArrow.position = new Vector3(Acorn.position.x, Acorn.position.y, 
      				PowerArrow.position.z);
  
  				// Infinity means the reset is suspended while aiming.
  				if (float.IsInfinity(CameraResetTimer))
  				{
  						return;
  				}
  				if (CameraResetTimer > 0f) 
  				{
  						CameraResetTimer -= Time.deltaTime;
   						// Switches to the acorn once, on the frame the timer crosses 0. From 0.1
   						// with frames of 0.016 seconds, that happens on the seventh frame, and the
   						// negative value then stays idle.
   						if (CameraResetTimer < 0f) {
   						   SmoothFollow cameraFollow = GameCam.transform.GetComponent<SmoothFollow>();
   			
   					 		cameraFollow.Target = Acorn;
   						}
  				}
  }
  
 		public bool HasFinishedEntireGameAtLeastOnce()
 		{
 				return PlayerPrefs.GetInt("hasFinishedEntireGameAtLeastOnce", 0) == 1? true : false;
 		}
 		
 		public void PlaythroughIsComplete()
 		{
 				// Stored as 1, which HasFinishedEntireGameAtLeastOnce reads back as true.
 				PlayerPrefs.SetInt("hasFinishedEntireGameAtLeastOnce",1);
 		}
  
  /// <summary>
  /// Of these values, this class only assigns SplashScreen, Menu, Playing, Paused and LevelSelect.
  /// </summary>
  public enum GameState
  {
    Menu,//0
    StageSelect,//1
    LevelSelect,//2
    CoursePreview,//3
    CutScene,//4
    Paused,//5
    LevelComplete,//6
    Playing,//7
    SplashScreen,//8
    Kudos//9
  }
}
