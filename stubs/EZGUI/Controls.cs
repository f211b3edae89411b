// Replacement for the sprite/GUI kit (EZ GUI API), written from the game's calls: pointer events
// delivered by the host to the listeners and to a control (buttons invoke their method on a tap,
// panels follow a drag), sprites whose named animations last a set time and then report
// completion, texts, and screen placement through a camera.
using System.Collections.Generic;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }

	public INPUT_EVENT evt;
	public Vector3 devicePos;
	public Vector3 origPos;
	/// <summary>World-space movement since the last event, through the camera that sees the target.</summary>
	public Vector3 inputDelta;
	public Camera camera;
	public int id;
}

public interface IUIObject { }
public interface IKeyFocusable { }
public class CSpriteFrame { }

public class SpriteRoot : MonoBehaviour
{
	public Color color = Color.white;
	public float width;
	public virtual void SetColor(Color c) { color = c; }
}

/// <summary>A sprite's animations have no frames here: each lasts AnimationSeconds of scaled time.</summary>
public class SpriteBase : SpriteRoot
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);
	public static float AnimationSeconds = 0.5f;

	AnimCompleteDelegate animComplete;
	public string playingAnim;
	float animLeft;

	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animComplete = del; }
	public void PlayAnim(string anim)
	{
		playingAnim = anim;
		animLeft = AnimationSeconds;
		Debug.Log("[sprite] " + name + " plays " + anim);
	}
	public void PlayAnim(int index) { PlayAnim("#" + index); }
	public void PlayAnimInReverse(string anim) { PlayAnim(anim + " (reverse)"); }
	public void StopAnim() { playingAnim = null; }

	protected virtual void Update()
	{
		if (playingAnim == null) return;
		animLeft -= Time.deltaTime;
		if (animLeft > 0f) return;
		playingAnim = null;
		if (animComplete != null) animComplete(this);
	}
}

public class PackedSprite : SpriteBase { }

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = Color.white;
	public void SetColor(Color c) { color = c; }
}

/// <summary>A control that takes pointer input: its input delegates see every event on it.</summary>
public class UIControl : SpriteRoot, IUIObject
{
	readonly List<EZInputDelegate> inputDelegates = new List<EZInputDelegate>();
	public void AddInputDelegate(EZInputDelegate del) { inputDelegates.Add(del); }
	internal virtual void OnInput(ref POINTER_INFO info)
	{
		foreach (EZInputDelegate del in inputDelegates.ToArray()) del(ref info);
	}
}

public class UIButton : UIControl
{
	public string buttonID;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	/// <summary>A tap sends methodToInvoke to scriptWithMethodToInvoke, as the engine's SendMessage would.</summary>
	internal override void OnInput(ref POINTER_INFO info)
	{
		base.OnInput(ref info);
		if (info.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke && !string.IsNullOrEmpty(methodToInvoke))
			Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
	}
}

/// <summary>A drag moves the panel by the pointer's movement, then calls its drag delegate.</summary>
public class UIInteractivePanel : UIControl
{
	EZDragDelegate dragDelegate;
	public void SetDragDelegate(EZDragDelegate del) { dragDelegate = del; }
	internal override void OnInput(ref POINTER_INFO info)
	{
		base.OnInput(ref info);
		if (info.evt != POINTER_INFO.INPUT_EVENT.DRAG) return;
		transform.position += info.inputDelta;
		if (dragDelegate != null) dragDelegate(this, ref info);
	}
}

public class UIManager : MonoBehaviour
{
	public delegate void PointerInfoDelegate(POINTER_INFO ptr);

	static UIManager self;
	readonly List<PointerInfoDelegate> listeners = new List<PointerInfoDelegate>();
	Vector3 origPos, lastPos;
	public bool blockInput;
	/// <summary>The control last pressed (null after a press on the game view).</summary>
	public Transform FocusTransform;

	public static UIManager instance
	{
		get
		{
			if (self == null) self = FindInScene() ?? new GameObject("UIManager").AddComponent<UIManager>();
			return self;
		}
	}

	static UIManager FindInScene()
	{
		foreach (GameObject go in Engine.objects)
			if (go && go.GetComponent<UIManager>() != null) return go.GetComponent<UIManager>();
		return null;
	}

	public void AddMouseTouchPtrListener(PointerInfoDelegate del) { listeners.Add(del); }
	public void RemoveMouseTouchPtrListener(PointerInfoDelegate del) { listeners.Remove(del); }

	/// <summary>The first active camera whose culling mask holds the object's layer; "GameCam" for the game view.</summary>
	public static Camera CameraFor(Transform target)
	{
		if (target == null)
		{
			GameObject cam = GameObject.Find("GameCam");
			return cam ? cam.GetComponent<Camera>() : null;
		}
		foreach (Component c in Engine.components)
		{
			Camera cam = c as Camera;
			if (cam && cam.enabled && cam.gameObject.activeInHierarchy && (cam.cullingMask & (1 << target.gameObject.layer)) != 0) return cam;
		}
		return null;
	}

	public static Vector3 ScreenPosOf(Transform t)
	{
		Vector3 p = CameraFor(t).WorldToScreenPoint(t.position);
		return new Vector3(p.x, p.y, 0f);
	}

	/// <summary>The host's entry: one pointer event at a control (null: the game view).</summary>
	public void Pointer(POINTER_INFO.INPUT_EVENT evt, Transform target, Vector3 screenPos)
	{
		if (blockInput)
		{
			Debug.Log("[input] blocked");
			return;
		}
		Camera cam = CameraFor(target);
		if (evt == POINTER_INFO.INPUT_EVENT.PRESS)
		{
			origPos = lastPos = screenPos;
			FocusTransform = target;
		}
		POINTER_INFO info = new POINTER_INFO();
		info.evt = evt;
		info.devicePos = screenPos;
		info.origPos = origPos;
		info.camera = cam;
		if (cam)
		{
			info.inputDelta = cam.ScreenToWorldPoint(screenPos) - cam.ScreenToWorldPoint(lastPos);
		}
		lastPos = screenPos;
		foreach (PointerInfoDelegate del in listeners.ToArray()) del(info);
		if (target == null || !target.gameObject.activeInHierarchy) return;
		foreach (UIControl control in target.GetComponents<UIControl>()) control.OnInput(ref info);
	}
}

/// <summary>Places its object at a screen position, relative to the screen's edges or centre.</summary>
public class EZScreenPlacement : MonoBehaviour
{
	public enum HORIZONTAL_ALIGN { NONE, SCREEN_LEFT, SCREEN_RIGHT, SCREEN_CENTER }
	public enum VERTICAL_ALIGN { NONE, SCREEN_TOP, SCREEN_BOTTOM, SCREEN_CENTER }

	public class RelativeTo
	{
		public HORIZONTAL_ALIGN horizontal = HORIZONTAL_ALIGN.SCREEN_LEFT;
		public VERTICAL_ALIGN vertical = VERTICAL_ALIGN.SCREEN_TOP;
	}

	/// <summary>Pixels from the anchor: x to the right, y downward.</summary>
	public Vector3 screenPos;
	public RelativeTo relativeTo = new RelativeTo();
	public Camera renderCamera;

	public void PositionOnScreen()
	{
		float x = relativeTo.horizontal == HORIZONTAL_ALIGN.SCREEN_RIGHT ? Screen.width
			: relativeTo.horizontal == HORIZONTAL_ALIGN.SCREEN_CENTER ? Screen.width / 2f : 0f;
		float y = relativeTo.vertical == VERTICAL_ALIGN.SCREEN_BOTTOM ? 0f
			: relativeTo.vertical == VERTICAL_ALIGN.SCREEN_CENTER ? Screen.height / 2f : Screen.height;
		Camera cam = renderCamera ?? UIManager.CameraFor(transform);
		transform.position = cam.ScreenToWorldPoint(new Vector3(x + screenPos.x, y - screenPos.y, screenPos.z));
	}

	public void UpdateCamera() { PositionOnScreen(); }
}
