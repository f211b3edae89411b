using UnityEngine;

public class Scorecard : MonoBehaviour {

	/// <summary>
	/// Fields are read by the level-end and game-end transitions; the per-hole array needs one
	/// entry per hole.
	/// </summary>
	public Transform ParIndicator;	// Marked nut with "2"
	public Transform Score;
	public Transform BestGameText;
	public Transform ParForCourse;              // x/36
	public Transform StrokesForCourse;          // / x
	public Transform NutsForCourse;             // x/54
	public Transform NutsCollectedTotal;
	public Transform[] StrokesPerHoleFields;    // For every field, there are 2 animatable blocks that appear, on and off
	public Transform[] Acorns;
}
