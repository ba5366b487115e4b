// Stand-in for the store-link plug-in's global Singleton<T> (read as Singleton<AppstoreHandler>).
// In this one-assembly build a global Singleton<T> also captures ISN_GestureRecognizer's base
// class (a global type wins over a using), so it derives from Stan's Assets' one: the recognizer
// stays an SA.Common.Pattern.Singleton, with the same Instance.
public abstract class Singleton<T> : SA.Common.Pattern.Singleton<T> where T : UnityEngine.MonoBehaviour { }
