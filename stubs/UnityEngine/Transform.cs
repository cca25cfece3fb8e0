// Stand-in for the Unity engine (Transform): parent/children, Find by path, positions kept as
// plain offsets (no rendering). Not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			// Only parent offsets add up; parent rotation and scale are ignored, unlike Unity.
			get { return parentRef == null ? localPosition : parentRef.position + localPosition; }
			set { localPosition = parentRef == null ? value : value - parentRef.position; }
		}
		/// <summary>
		/// World rotation is the local one and parents are ignored, unlike Unity.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Only the local scale; Unity multiplies in the parents' scales.
		/// </summary>
		public Vector3 lossyScale { get { return localScale; } }
		public Vector3 forward { get { return localRotation * Vector3.forward; } }
		public Vector3 up { get { return localRotation * Vector3.up; } }
		public Vector3 right { get { return localRotation * Vector3.right; } }
		public void Translate(Vector3 v) { localPosition += v; }
		/// <summary>
		/// Does nothing; Unity turns the transform to face the point.
		/// </summary>
		public void LookAt(Vector3 p) { }
		public Vector3 TransformPoint(Vector3 p) { return position + p; }
		public Vector3 InverseTransformPoint(Vector3 p) { return p - position; }

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentRef) return;
			Vector3 world = position;
			var before = EngineLoop.ActiveBehaviours(gameObject);
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			EngineLoop.ActivationChanged(gameObject, before);
		}
		public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentRef) if (t == p) return true; return false; }
		public int GetSiblingIndex() { return parentRef == null ? 0 : parentRef.children.IndexOf(this); }
		public void SetSiblingIndex(int i) { if (parentRef == null) return; parentRef.children.Remove(this); parentRef.children.Insert(Math.Min(i, parentRef.children.Count), this); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public void SetAsFirstSibling() { SetSiblingIndex(0); }

		public Transform Find(string path)
		{
			Transform cur = this;
			foreach (var part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				cur = cur.children.FirstOrDefault(c => c.gameObject.name == part && c);
				if (cur == null) return null;
			}
			return cur;
		}
		[Obsolete] public Transform FindChild(string path) { return Find(path); }

		internal IEnumerable<Transform> AllDescendants()
		{
			foreach (var c in children.ToArray()) { yield return c; foreach (var d in c.AllDescendants()) yield return d; }
		}
		internal IEnumerable<Transform> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeChain) yield break;
			yield return this;
			foreach (var c in children.ToArray()) foreach (var d in c.SelfAndDescendants(includeInactive)) yield return d;
		}
	}
}
