// Stand-in for UnityEngine.Events: an event holds the listeners added at run time and Invoke calls
// them in order. A copy made by Instantiate starts with none, as in Unity.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void RemoveListener(UnityAction call) { calls -= call; }
		public void RemoveAllListeners() { calls = null; }
		public void Invoke() { calls?.Invoke(); }
		/// <summary>Host: whether this event calls that method.</summary>
		internal bool Calls(System.Reflection.MethodInfo method)
		{
			return calls != null && Array.Exists(calls.GetInvocationList(), d => d.Method == method);
		}
	}
}
