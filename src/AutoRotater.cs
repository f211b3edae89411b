/*
 * Spins this transform about one of its local axes at Rate degrees per second, applied to the
 * local rotation each frame.
 */
using UnityEngine;

public class AutoRotater : MonoBehaviour {

	public enum Axis
	{
		
		X,
		Y,
		Z
	};
	public Axis RotationAxis;

	public float Rate = -1;

	void Update () {
		// Frames longer than 0.08 s are skipped, so a hitch causes no large jump.
		if (Time.deltaTime > 0.08f)
			return;
		if (RotationAxis == Axis.X)
			transform.localRotation *= Quaternion.AngleAxis (Rate * Time.deltaTime, Vector3.right);
		else if (RotationAxis == Axis.Y)
			transform.localRotation *= Quaternion.AngleAxis (Rate * Time.deltaTime, Vector3.up);
		else
			transform.localRotation *= Quaternion.AngleAxis (Rate * Time.deltaTime, Vector3.forward);

				
	}
}
