// Stand-in for UI Extensions' HorizontalScrollSnap (UnityEngine.UI.Extensions): a row of pages,
// which are the children of its own transform. No scrolling: GoToScreen centres a page at once
// and raises OnSelectionPageChangedEvent with it, as the scene's page-changed event does.
using System;
using System.Linq;

namespace UnityEngine.UI.Extensions
{
	public class HorizontalScrollSnap : MonoBehaviour
	{
		/// <summary>Raised with the page after every GoToScreen to a page that exists.</summary>
		public event Action<int> OnSelectionPageChangedEvent;

		public void AddChild(GameObject go) { go.transform.SetParent(transform, false); }

		public void RemoveAllChildren(out GameObject[] childrenRemoved)
		{
			childrenRemoved = transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			foreach (var go in childrenRemoved) go.transform.SetParent(null, false);
		}

		public void GoToScreen(int screenIndex)
		{
			if (screenIndex < 0 || screenIndex >= transform.childCount) return;
			OnSelectionPageChangedEvent?.Invoke(screenIndex);
		}
	}
}
