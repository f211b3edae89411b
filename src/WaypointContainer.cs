/*
 * Declares a component whose only member, Start, does nothing.
 */
using UnityEngine;

public class WaypointContainer : MonoBehaviour 
{
	void Start()
	{	
	}
}
