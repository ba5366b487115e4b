// Stand-in for Unity's rendering types: no renderer, so drawing state is only held.
namespace UnityEngine
{
	public class Sprite : Object { }
	public class Material : Object { }
}
