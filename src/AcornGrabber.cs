/*
 * While the GameManager's acorn is inside this trigger, it is parented to this object and squirrel
 * rendering is switched off. On exit, the saved previous parent and the rendering are restored.
 */
using UnityEngine;

public class AcornGrabber : MonoBehaviour {
	
	private Transform oldParent;
		
	public void OnTriggerEnter(Collider collider) {
		if (GameManager.Instance && collider.transform == GameManager.Instance.Acorn) {
			oldParent = GameManager.Instance.Acorn.parent;
			GameManager.Instance.willRenderSquirrel = false;
			GameManager.Instance.Acorn.parent = transform;
		}
	}
	
	public void OnTriggerExit(Collider collider) {
		if (GameManager.Instance && collider.transform == GameManager.Instance.Acorn) {
			GameManager.Instance.willRenderSquirrel = true;
			GameManager.Instance.Acorn.parent = oldParent;
			oldParent = null;
		}
	}
}
