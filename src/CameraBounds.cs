using UnityEngine;

/*
 * An object that defines the extents that the camera can view.
 */
public class CameraBounds : MonoBehaviour
{
	/// <summary>
	/// The defaults span a 400 by 400 area centred on the origin.
	/// </summary>
	public Vector2 TopLeftCorner = new Vector2(-200.0f, 200.0f);
	public Vector2 BottomRightCorner = new Vector2(200.0f, -200.0f);
	public static Vector3 goodPos;

	// Use this for initialization
	void Start () 
	{
		// Bounds are passed on only if a GameManager instance exists at Start; later edits are not
		// sent.
		if(GameManager.Instance)
		{
			// Send the bounds to the game manager 
			GameManager.Instance.TopLeftCorner = TopLeftCorner;
			GameManager.Instance.BottomRightCorner = BottomRightCorner;	
		}
		
		// Turn off gravity if there is a rigidbody
		if (rigidbody)
		{
			// Gravity and the collider are switched off so this object neither falls nor collides.
			rigidbody.useGravity = false;
		}
		
		// Turn off the collider if there is one
		if (collider)
		{
			collider.enabled = false;
		}
	}	
}
