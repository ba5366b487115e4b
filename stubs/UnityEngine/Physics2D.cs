// Stand-in for Unity's 2D physics (Physics2D, Rigidbody2D, colliders): plain, as the game needs it.
namespace UnityEngine
{
	public static class Physics2D
	{
		internal static void Reset() { }
	}
}
