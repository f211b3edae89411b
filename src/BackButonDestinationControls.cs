using UnityEngine;

public class BackButonDestinationControls : MonoBehaviour 
{
	// The root of the menu that should be shown when a user "goes back".
	// NOTE: For most buttons, this should be set at design time. It is public for flexibility.
	public Transform PreviousRoot = null; 

	public enum ExitType {
		NO_ROOT_GIVEN, TO_PREVIOUS_ROOT
	};

	public BackButonDestinationControls.ExitType OnExitScreenTapped() 
	{

		// All menus are hidden before either path runs.
		GUIManager.Instance.HideAllMenus();

		if (PreviousRoot)
		{

			// The previous root must carry GUIScreenTransitionIn.
			PreviousRoot.gameObject.GetComponent<GUIScreenTransitionIn>().TransitionIn();
			// Cleared after use, so a second tap takes the no-root path.
			PreviousRoot = null;
			return ExitType.TO_PREVIOUS_ROOT;
		}

		GUIManager.Instance.OnExitScreenWithoutSpecifiedPreviousRoot(this.transform);
		return ExitType.NO_ROOT_GIVEN;
	}
}
