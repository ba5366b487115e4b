// Stand-in for Stan's Assets' common singleton (SA.Common.Pattern.Singleton<T>): a component that
// is found in the scene, or made on its own object that scene loads keep, the first time Instance
// is read.
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (!instance && !(instance = FindObjectOfType<T>()))
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(instance.gameObject);
				}
				return instance;
			}
		}
	}
}
