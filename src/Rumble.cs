using UnityEngine;

public class Rumble : MonoBehaviour {

	public float OverRide = 0;
	public float Magnitude = 1;
	protected float Timer = 1;

	// Use this for initialization
	void Awake () {
		// Zeroing the timer makes the first burst fire on the first update.
		Timer= 0;
	}
	
	// Update is called once per frame
	void Update () {
		// While OverRide is positive it counts down and suppresses shaking.
		if(OverRide> 0)
			OverRide-= Time.deltaTime;
		else{
			Timer-= Time.deltaTime;
			if(Timer<=0){
				// A new burst fires every 0.25 to 0.45 seconds.
				Timer= Random.Range(.25f,.45f);
                // Queues four 0.05 s local moves of up 1, down 1.5, up 1 and down 0.5, all times
                // Magnitude, so each burst ends where it began.
                AnimManager.MoveBy(transform, Vector3.up * Magnitude, EaseFunctions.Linear,0.05f, UnityEngine.Space.Self);
                AnimManager.MoveBy(transform, Vector3.down * (Magnitude + Magnitude*.5f),EaseFunctions.Linear, 0.05f, UnityEngine.Space.Self);
                AnimManager.MoveBy(transform, Vector3.up * Magnitude,EaseFunctions.Linear, 0.05f, UnityEngine.Space.Self);
                AnimManager.MoveBy(transform, Vector3.down * (Magnitude*.5f),EaseFunctions.Linear,0.05f, UnityEngine.Space.Self);
			}
		}
	}
}
