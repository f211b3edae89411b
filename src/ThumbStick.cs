using UnityEngine;

// creating a thumbstick menu for the joystick on the gui
public class ThumbStick : MonoBehaviour
{
	// each menu can move along two axis
	public enum ConstraintAxis
	{
		X, Y, XY
	}
	public ConstraintAxis UseAxis;

	// the max for the radius
	public float Radius;
	
	// the UIInteractivePanel that governs the functionality of the thumbstick. Kinda annoying, but it works
	private UIInteractivePanel Stick;
	// The original spawn point of the stick
	private Vector3 originalPosition;
	// The id of the mouse that grabbed the stick
	private int MouseID = -1;

	// is the thumbpad active
	public bool Active = true;
	
	// returns the normalized x value of the stick
	public float NormalizedX
	{
		get
		{
			// Ranges from -1 to 1 once CapStickBounds has run. Example: with Radius 50, a stick 25
			// units right gives 0.5.
			return ((Stick.transform.position.x - originalPosition.x) / Radius);	
		}
	}
	// returns the normalized y value of the stick
	public float NormalizedY
	{
		get
		{
			return ((Stick.transform.position.y - originalPosition.y)/ Radius);	
		}
	}
	
	// add handlers to the stick
	void Start()
	{
		Stick = GetComponent<UIInteractivePanel>();
		Stick.SetDragDelegate(new EZDragDelegate(PanelDragged));
		originalPosition = Stick.transform.position;
		UIManager.instance.AddMouseTouchPtrListener(new UIManager.PointerInfoDelegate(MouseInput));
		
	}
	
	// constrain the stick movement to certain axes at each point
	public void CapStickBounds()
	{
		// don't constrain if the stick isn't active
		if (!Active)
			return;
		
		
		// do constraining based on what axes we want to allow the player to move along
		if (UseAxis == ConstraintAxis.X)
		{
			// The axis lock runs before the radius clamp, so the clamp measures the already locked
			// position. An inactive stick is neither locked nor clamped.
			Stick.transform.position = new Vector3(Stick.transform.position.x, originalPosition.y, originalPosition.z);
		}
		else if (UseAxis == ConstraintAxis.Y)
		{
			Stick.transform.position = new Vector3(originalPosition.x, Stick.transform.position.y, originalPosition.z);
		}
		
		// if we're out of the radius, pull the stick back onto the radius
		if (Vector3.Distance(Stick.transform.position, originalPosition) > Radius)
		{
			// Keeps the direction and sets the distance to exactly Radius. With XY, any z offset
			// is part of that distance.
			Stick.transform.position = originalPosition + (Stick.transform.position - originalPosition).normalized * Radius;
		}
	}
	
	// remember which pointer is dragging the stick
	public void PanelDragged(IUIObject obj, ref POINTER_INFO info)
	{
		// Only this pointer's release or move-off sends the stick back.
		MouseID = info.id;
	}
	
	// if the largest force applied to the joystick was released, send the movement back towards the start (an animation)
	public void MouseInput(POINTER_INFO info)
	{
		
        	// MouseID stays -1 until the first drag, so no pointer event returns the stick before
        	// then.
        	if (MouseID != -1 && MouseID == info.id)
        	{
            		if (info.evt == POINTER_INFO.INPUT_EVENT.RELEASE || info.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF)
            		{
                		AnimManager.MoveTo(Stick.transform, originalPosition, 0.1f, EaseFunctions.Linear);
            		}
		}
	}
	
	// constrain the stick after all input has been applied
	public void LateUpdate()
	{
		// LateUpdate runs after every Update in the frame, so the clamp sees positions set during
		// them.
		CapStickBounds();
	}
}
