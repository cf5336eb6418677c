// Stand-in for what the Unity engine does with serialized script fields: the defaults a saved scene
// gives a newly added component, and the copy Instantiate makes of a whole hierarchy (every public
// field copied, arrays and lists copied, references inside the hierarchy pointed at the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SerializedDefaults
	{
		/// <summary>Null public fields get "", an empty array or List, or a new [Serializable] object.</summary>
		internal static void Apply(object target, int depth = 0)
		{
			if (depth > 6) return;
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.IsInitOnly || f.GetValue(target) != null) continue;
				object v = Make(f.FieldType, depth);
				if (v != null) f.SetValue(target, v);
			}
		}

		static object Make(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return null;
			if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				Apply(o, depth + 1);
				return o;
			}
			return null;
		}
	}

	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (ReferenceEquals(srcRoot, null)) srcRoot = ((Component)original).gameObject;

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Transform> srcList = srcRoot.transform.Subtree();
			List<GameObject> made = new List<GameObject>();
			foreach (Transform st in srcList)
			{
				GameObject sg = st.gameObject;
				GameObject ng = new GameObject(sg.name);
				ng.tag = sg.tag;
				if (!sg.activeSelf) ng.SetActive(false);
				map[sg] = ng;
				map[st] = ng.transform;
				if (st != srcRoot.transform) ng.transform.AttachTo((Transform)map[st.parent]);
				ng.transform.localPosition = st.localPosition;
				ng.transform.localRotation = st.localRotation;
				ng.transform.localScale = st.localScale;
				foreach (Component sc in sg.components)
				{
					if (sc is Transform || sc.destroyed) continue;
					Component nc = (Component)Activator.CreateInstance(sc.GetType());
					nc.Attach(ng);
					ng.components.Add(nc);
					map[sc] = nc;
				}
				made.Add(ng);
			}
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}

			GameObject root = made[0];
			root.name = srcRoot.name + "(Clone)";
			root.transform.position = position ?? srcRoot.transform.position;
			root.transform.rotation = rotation ?? srcRoot.transform.rotation;
			EngineHost.Cloned(made);
			return map[original];
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			const BindingFlags declared = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(declared))
				{
					if (!f.IsInitOnly) f.SetValue(dst, Copy(f.GetValue(src), map, 0));
				}
				// The built-in components keep their values in properties.
				if (t.Assembly != typeof(Object).Assembly || t == typeof(MonoBehaviour)) continue;
				foreach (PropertyInfo p in t.GetProperties(declared))
				{
					if (p.CanRead && p.GetSetMethod() != null) p.SetValue(dst, Copy(p.GetValue(src), map, 0));
				}
			}
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = v.GetType();
			if (t.IsValueType || t == typeof(string) || depth > 6) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) b.Add(Copy(e, map, depth + 1));
				return b;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (!f.IsInitOnly) f.SetValue(o, Copy(f.GetValue(v), map, depth + 1));
				}
				return o;
			}
			return v;
		}
	}
}
