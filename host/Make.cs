// Host: small helpers for the scene builders, which stand in for the engine's scene files.
// Each makes one object under a parent (with the parent's layer) and wires what the scripts read.
using System.Reflection;
using UnityEngine;

public static class Make
{
	/// <summary>An empty object at a local position; it takes its parent's layer.</summary>
	public static Transform Obj(Transform parent, string name, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go.transform;
	}

	public static T Add<T>(Transform parent, string name, float x = 0f, float y = 0f) where T : Component
	{
		return Obj(parent, name, x, y).gameObject.AddComponent<T>();
	}

	public static SpriteText Text(Transform parent, string name, string text = "", float x = 0f, float y = 0f)
	{
		SpriteText t = Add<SpriteText>(parent, name, x, y);
		t.Text = text;
		return t;
	}

	/// <summary>A button that sends method to script on a tap; placed below the parent's other children.</summary>
	public static UIButton Button(Transform parent, string name, MonoBehaviour script, string method)
	{
		UIButton b = Add<UIButton>(parent, name, 0f, 400f - 80f * parent.childCount);
		b.scriptWithMethodToInvoke = script;
		b.methodToInvoke = method;
		return b;
	}

	/// <summary>Buttons from pairs of name and method.</summary>
	public static void Buttons(Transform parent, MonoBehaviour script, params string[] nameAndMethod)
	{
		for (int i = 0; i < nameAndMethod.Length; i += 2) Button(parent, nameAndMethod[i], script, nameAndMethod[i + 1]);
	}

	/// <summary>For each name, a text child assigned to the target's field of that name (SpriteText or Transform).</summary>
	public static void Texts(Component target, Transform parent, params string[] fields)
	{
		foreach (string f in fields)
		{
			FieldInfo field = target.GetType().GetField(f);
			SpriteText t = Text(parent, f, "", 0f, 300f - 40f * parent.childCount);
			field.SetValue(target, field.FieldType == typeof(Transform) ? (object)t.transform : t);
		}
	}

	/// <summary>Gives every empty sound field (sfx...) a clip named after it, and an AudioSource to play it.</summary>
	public static void Sounds(MonoBehaviour mb)
	{
		foreach (FieldInfo f in mb.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip) && f.GetValue(mb) == null)
			{
				f.SetValue(mb, new AudioClip(f.Name.StartsWith("sfx") ? f.Name.Substring(3) : f.Name));
				if (mb.GetComponent<AudioSource>() == null) mb.gameObject.AddComponent<AudioSource>();
			}
	}

	public static SphereCollider Sphere(Component on, float radius, bool trigger)
	{
		SphereCollider c = on.gameObject.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>A box: length along the object's x axis, width across it.</summary>
	public static BoxCollider Box(Component on, float length, float width, bool trigger)
	{
		BoxCollider c = on.gameObject.AddComponent<BoxCollider>();
		c.size = new Vector3(length, width, 1f);
		c.isTrigger = trigger;
		return c;
	}
}
