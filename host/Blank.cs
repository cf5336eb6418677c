// Placeholders for what the Unity scenes and prefabs would hold: blank objects for a component's
// unset object fields, and arrays of blanks sized as the scripts index them. No art, no sound.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Blank
{
	/// <summary>
	/// Gives each unset public GameObject, Transform, built-in component but a collider, numberss, ud_sound or Sprite
	/// field a blank object, under the component's object; sizes name arrays and their lengths, as
	/// in Fill(c, "gam_tr", 34, "pos_tr", 17).
	/// </summary>
	public static T Fill<T>(T comp, params object[] sizes) where T : Component
	{
		Dictionary<string, int> lengths = new Dictionary<string, int>();
		for (int i = 0; i + 1 < sizes.Length; i += 2) lengths[(string)sizes[i]] = (int)sizes[i + 1];
		foreach (FieldInfo f in comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			int length;
			if (t.IsArray && lengths.TryGetValue(f.Name, out length) && Fillable(t.GetElementType()))
			{
				Array old = (Array)f.GetValue(comp);
				Array arr = Array.CreateInstance(t.GetElementType(), length);
				for (int i = 0; i < length; i++)
				{
					object have = old != null && i < old.Length ? old.GetValue(i) : null;
					arr.SetValue(have ?? Make(t.GetElementType(), comp.transform, f.Name + i), i);
				}
				f.SetValue(comp, arr);
			}
			else if (Fillable(t) && (UnityEngine.Object)f.GetValue(comp) == null)
			{
				f.SetValue(comp, Make(t, comp.transform, f.Name));
			}
		}
		return comp;
	}

	static bool Fillable(Type t)
	{
		return t == typeof(GameObject) || t == typeof(Transform) || t == typeof(Sprite) || t == typeof(RenderTexture)
			|| (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Component).Assembly && t != typeof(Collider2D))
			|| t == typeof(numberss) || t == typeof(ud_sound);
	}

	/// <summary>A blank child object, or the blank component on one.</summary>
	public static object Make(Type t, Transform parent, string name)
	{
		if (t == typeof(Sprite)) return new Sprite { name = name };
		if (t == typeof(RenderTexture)) return new RenderTexture();
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.transform.localPosition = Vector3.zero;
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		if (t == typeof(numberss)) go.AddComponent<TextMesh>();
		if (t == typeof(ud_sound)) go.AddComponent<AudioSource>();
		return go.AddComponent(t);
	}

	/// <summary>A new prefab: outside the scene until Instantiate brings a copy in.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		EngineHost.MakePrefab(go);
		return go;
	}

	/// <summary>A blank object with a component of type T, which is returned.</summary>
	public static T Object<T>(string name, Transform parent = null) where T : Component
	{
		return (T)Make(typeof(T), parent, name);
	}
}
