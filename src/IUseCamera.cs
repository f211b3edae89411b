/*
 * Contract for objects drawn through a camera, which can be set either with no argument or with an
 * explicit camera.
 */
using UnityEngine;

public interface IUseCamera {

	void SetCamera();
	void SetCamera( Camera c);

	Camera RenderCamera { get; set; }

}
