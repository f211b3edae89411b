/*
 * Handles the pause menu's buttons. Quit goes through a native Android alert. The other buttons
 * play the button sound and either resume play or open the settings, about or help screen. When
 * they open a screen, they record this menu as its back destination, hide the menu and the game,
 * and set timeScale back to 1.
 */
using UnityEngine;

public class InGameMenuControls : MonoBehaviour {
	
	public Transform BaseViewRoot;
	public Transform ConfirmQuitViewRoot;

	// When we first enter the view, it should display the base view
	public void ShowDefaultView() {
		// Because TSRs are annoying
		BaseViewRoot.localPosition = Vector3.zero;
		// The confirm view is pushed 10000 units away on every axis instead of being deactivated,
		// so only the base view is on screen.
		ConfirmQuitViewRoot.localPosition = Vector3.one * 10000.0f;
	}
	
	public delegate void OnAlertDialogResponse(string response);

	
	public void QuitTapped() {
		
		string yesString = "YES";
		string noString = "NO";
		
		EtceteraAndroid.showAlert("Nutt Putt", 
			"Are you sure you want to quit?",
			yesString,
			noString
		);
		
		// The handler is declared as null first so the lambda can refer to itself and unsubscribe
		// after the first button press.
		System.Action<string> dialogResult = null;		
		
		dialogResult = (string response) => {
			
			Debug.Log(" response : " + response);
			
			// The returned button text is compared with the yes label, so it must match the string
			// passed to showAlert.
			if (response == yesString) {
				
				QuitConfirmTapped();
			}

			EtceteraAndroidManager.alertButtonClickedEvent -= dialogResult;
	
		};
		
		EtceteraAndroidManager.alertButtonClickedEvent += dialogResult;
		
	}
	
	public void QuitConfirmTapped() {
		SFX2DManager.Instance.PlayButtonSFX();
		GUIManager.Instance.HideAllMenus();
		GameManager.Instance.QuitToTitle();
		
	}
	
	public void QuitCancelTapped() {
		SFX2DManager.Instance.PlayButtonSFX();
		ShowDefaultView();
	}
	
	public void SettingsTapped() {
		SFX2DManager.Instance.PlayButtonSFX();
		
		GameObject settingsRoot = GUIManager.Instance.SettingsRoot.gameObject;
		settingsRoot.GetComponent<BackButonDestinationControls>().PreviousRoot = transform;
		settingsRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		
		gameObject.SetActive(false);
		GameManager.Instance.GameTransform.gameObject.SetActive(false);
		// The pause menu froze time at 0, so time is restored before play or the next screen
		// continues.
		Time.timeScale = 1;
	}
	
	public void InfoTapped() {
		SFX2DManager.Instance.PlayButtonSFX();
		
		GameObject aboutViewGo = GUIManager.Instance.AboutGameRoot.gameObject;
		aboutViewGo.GetComponent<BackButonDestinationControls>().PreviousRoot = transform;
		aboutViewGo.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		
		gameObject.SetActive(false);
		GameManager.Instance.GameTransform.gameObject.SetActive(false);
		Time.timeScale = 1;	
	}
	
	public void HelpTapped() {
		SFX2DManager.Instance.PlayButtonSFX();
		
		GameObject helpScreenRoot = GUIManager.Instance.HelpScreenRoot.gameObject;
		helpScreenRoot.GetComponent<BackButonDestinationControls>().PreviousRoot = transform;
		helpScreenRoot.GetComponent<GUIScreenTransitionIn>().TransitionIn();
		
		gameObject.SetActive(false);
		GameManager.Instance.GameTransform.gameObject.SetActive(false);
		Time.timeScale = 1;		
	}
	
	public void ResumeGameTapped() {
		SFX2DManager.Instance.PlayButtonSFX();
		GUIManager.Instance.ResumeGameTapped();
		Time.timeScale = 1;
	}
}
