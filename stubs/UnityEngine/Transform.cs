// Stand-in for Unity's Transform: a parent/child hierarchy with local and world position,
// rotation and scale, Translate, Rotate and TransformDirection as the game scripts call them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parentInternal;
		readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		Vector3 LossyScale
		{
			get { return parentInternal == null ? localScl : Vector3.Scale(parentInternal.LossyScale, localScl); }
		}

		public Vector3 position
		{
			get
			{
				if (parentInternal == null) return localPos;
				return parentInternal.position + parentInternal.rotation * Vector3.Scale(parentInternal.LossyScale, localPos);
			}
			set
			{
				if (parentInternal == null) { localPos = value; return; }
				Vector3 d = Quaternion.Inverse(parentInternal.rotation) * (value - parentInternal.position);
				Vector3 s = parentInternal.LossyScale;
				localPos = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Quaternion rotation
		{
			get { return parentInternal == null ? localRot : parentInternal.rotation * localRot; }
			set { localRot = parentInternal == null ? value : Quaternion.Inverse(parentInternal.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent { get { return parentInternal; } set { SetParent(value); } }

		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (newParent == null) Detach();
			else AttachTo(newParent);
			position = p;
			rotation = r;
			// What is put under a prefab becomes part of it.
			if (newParent != null && newParent.gameObject.prefab && !gameObject.prefab) EngineHost.MakePrefab(gameObject);
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World) position = position + translation;
			else position = position + TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>This transform and all below it, depth first, parents before children.</summary>
		internal List<Transform> Subtree()
		{
			List<Transform> list = new List<Transform>();
			Collect(list);
			return list;
		}

		void Collect(List<Transform> list)
		{
			list.Add(this);
			foreach (Transform c in children.ToArray()) c.Collect(list);
		}

		/// <summary>Parents without keeping the world position, as a copied hierarchy needs.</summary>
		internal void AttachTo(Transform p)
		{
			Detach();
			parentInternal = p;
			p.children.Add(this);
		}

		internal void Detach()
		{
			if (parentInternal != null) parentInternal.children.Remove(this);
			parentInternal = null;
		}
	}
}
