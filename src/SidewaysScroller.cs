/*
 * Pages sideways between ScrollSections with swipes on the GUI camera. Start places the sections
 * one screen width apart in GuiObj's local units and registers TouchInput with UIManager. Drags
 * move MovingObj with the finger; on release the page index steps by one against the swipe
 * direction, and MovingObj eases to that page. OnDestroy removes the listener.
 */
using UnityEngine;

public class SidewaysScroller : MonoBehaviour {
	
	public Transform MovingObj;
	public Transform GuiObj;
	public Transform[] ScrollSections;
	
	public Transform[] WhiteDots;
	public Transform OrangeDot;
	
	private int sectionIndex = 0;
	
	private Vector3 startTouchPos;
	
	// Use this for initialization
	void Start () {		
		UIManager.instance.AddMouseTouchPtrListener(TouchInput);
		
		for(int i = 0; i < ScrollSections.Length; i++)
		{
			// Example: a screen width of 960 and a GuiObj x scale of 2 put section 2 at x 960.
			ScrollSections[i].localPosition = new Vector3( (Screen.width * i)/GuiObj.localScale.x, ScrollSections[i].localPosition.y, ScrollSections[i].localPosition.z);
			
			Debug.Log("localPosition: " + ScrollSections[i].localPosition);
		}
	}
	
	public void ToFirstPage() {
		sectionIndex = 0;
		MovingObj.localPosition = new Vector3(0f, MovingObj.localPosition.y, MovingObj.localPosition.z);
	}
	
	public void TouchInput(POINTER_INFO info) {
		// Don't call drag for backgrounds
		if (info.camera.name != "GUICam") {
			return;
		}
		
		if (info.evt == POINTER_INFO.INPUT_EVENT.PRESS) {
			startTouchPos = info.devicePos;
		}
		
		if (info.evt == POINTER_INFO.INPUT_EVENT.RELEASE)
		{
			Debug.Log(gameObject.name + ".gameObject is active ? ");
			
			// A leftward swipe (negative x) advances a page and a rightward one goes back.
			// Clamping keeps the index within the sections, and a zero-length swipe leaves the
			// page unchanged.
			float swipeX = (info.devicePos - startTouchPos).x;
			
			if (swipeX < 0f) {
				Debug.Log(gameObject.name + " moving right");
				sectionIndex = Mathf.Clamp(sectionIndex + 1, 0, ScrollSections.Length - 1);
				
				Vector3 destination = new Vector3(-sectionIndex * Screen.width/GuiObj.localScale.x, 0f, 0f);
				AnimManager.MoveTo(MovingObj, destination, 0.5f, EaseFunctions.CubicEaseOut, Space.Self);
			} else if (swipeX > 0f) {
				Debug.Log(gameObject.name + " moving left");
				sectionIndex = Mathf.Clamp(sectionIndex - 1, 0, ScrollSections.Length - 1);
				
				Vector3 destination = new Vector3(-sectionIndex * Screen.width/GuiObj.localScale.x, 0f, 0f);
				AnimManager.MoveTo(MovingObj, destination, 0.5f, EaseFunctions.CubicEaseOut, Space.Self);
			}
		}
		
		if (info.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			float deltaX = info.inputDelta.x;
			MovingObj.position += new Vector3(deltaX, 0f, 0f);
		}
	}
	
	void OnDestroy() {
		if(UIManager.instance != null) {
			UIManager.instance.RemoveMouseTouchPtrListener(TouchInput);
		}
	}
}
