// Stand-in for the FullInspector plug-in: its base classes, which let Unity serialise
// dictionaries and other types (here the host sets such fields in code).
namespace FullInspector
{
	public class BaseBehavior : UnityEngine.MonoBehaviour
	{
		protected virtual void Awake() { }
	}

	public class BaseScriptableObject : UnityEngine.ScriptableObject { }
}
