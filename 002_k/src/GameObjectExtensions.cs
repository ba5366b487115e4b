/*
 * Offers GameObject helpers for searching a hierarchy and for editing a single position axis. The
 * tag searches recurse depth-first through the children, checking each child's descendants before
 * the child itself, and never test the parent. The position setters return the same object, so
 * calls can be chained.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameObjectExtensions {
    /// <summary>
    /// The parent's own components come first, followed by those of each child and its
    /// descendants, so each component is listed once.
    /// </summary>
    public static T[] FindComponents<T>(this GameObject parent)
		where T : Component {
		List<T> list = new List<T>();
		T[] componentsSelf = parent.GetComponents<T>();
		list.AddRange(componentsSelf);
		
		// GetComponentsInChildren on each child includes that child, and by default it skips
		// inactive objects. Starting from the children keeps the parent's own components from
		// being added twice.
		T[] componentsChildren = parent.transform.Cast<Transform>().SelectMany(child => child.GetComponentsInChildren<T>()).ToArray();
		list.AddRange(componentsChildren);
		
		return list.ToArray();
	}
	
	/// <summary>
	/// A tagged descendant is found before its tagged ancestor. Children are visited in order, so a
	/// match under an earlier child wins.
	/// </summary>
	public static GameObject FindGameObjectInChildWithTag(this GameObject parent, string tag) {
		Transform t = parent.transform;
		foreach (Transform tr in t) {
			GameObject go = FindGameObjectInChildWithTag(tr.gameObject, tag);
			if (go != null)
				return go;
			if (tr.CompareTag(tag))
				return tr.gameObject;
		}
		return null;
	}
	
	/// <summary>
	/// Once a tagged object is reached, its GetComponent result is returned even when it is null.
	/// The search stops there instead of trying later children.
	/// </summary>
	public static T FindComponentInChildWithTag<T>(this GameObject parent, string tag) where T : Component {
		Transform t = parent.transform;
		foreach (Transform tr in t) {
			T com = FindComponentInChildWithTag<T>(tr.gameObject, tag);
			if (com != null)
				return com;
			if (tr.CompareTag(tag))
				return tr.GetComponent<T>();
		}
		return null;
	}
	
	/// <summary>
	/// Results list descendants before the child itself. A tagged object without a T component adds
	/// a null element.
	/// </summary>
	public static T[] FindComponentsInChildrenWithTag<T>(this GameObject parent, string tag) where T : Component {
		List<T> results = new List<T>();
		Transform t = parent.transform;
		foreach (Transform tr in t) {
			results.AddRange(FindComponentsInChildrenWithTag<T>(tr.gameObject, tag));
			if (tr.CompareTag(tag))
				results.Add(tr.GetComponent<T>());
		}
		return results.ToArray();
	}

	/// <summary>
	/// Transform.position returns a Vector3 copy, so the copy is changed and then assigned back.
	/// Setting pos.x directly on the transform would not compile.
	/// </summary>
	public static GameObject SetX(this GameObject go, float x) {
		var pos = go.transform.position;
		pos.x = x;
		go.transform.position = pos;
		return go;
	}
	
	public static GameObject SetY(this GameObject go, float y) {
		var pos = go.transform.position;
		pos.y = y;
		go.transform.position = pos;
		return go;
	}
	
	public static GameObject SetZ(this GameObject go, float z) {
		var pos = go.transform.position;
		pos.z = z;
		go.transform.position = pos;
		return go;
	}
	
	public static GameObject SetPosition(this GameObject go, float x, float y) {
		var pos = go.transform.position;
		pos.x = x;
		pos.y = y;
		go.transform.position = pos;
		return go;
	}
}
