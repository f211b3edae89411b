using UnityEngine;

// misc game functionality that can be used by anyone
public static class Utils 
{
	// a function that tests if a certain node is a kind of node
	public static bool IsAncestorTagged(Transform node, string tag)
	{
		// The node itself is checked first. A null node returns false.
		while(node != null)
		{
			if(node.tag == tag)
				return true;
			if(node.parent != null)
				node = node.parent;
			else
				return false;
		}
		return false;
	}
}
