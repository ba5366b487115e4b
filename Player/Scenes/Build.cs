// Small helpers the scene and prefab builders share: objects made as a scene file would hold them.
using UnityEngine;

public static class Build
{
	/// <summary>A new object under parent (the scene root when null).</summary>
	public static GameObject Object(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A new object under parent holding a T, which is returned.</summary>
	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
	{
		return Object(name, parent, active).AddComponent<T>();
	}

	/// <summary>A new UI object, placed by a RectTransform, under parent.</summary>
	public static GameObject Node(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A new UI object under parent holding a T (its RectTransform, when T is one), which
	/// is returned.</summary>
	public static T Node<T>(string name, Transform parent) where T : Component
	{
		var go = Node(name, parent);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}
}
