// Stand-in for the uPromise library's deferreds: the game makes them and resolves the plain one;
// nothing waits on them, so they only hold whether they were resolved.
namespace uPromise
{
	public class Deferred
	{
		internal bool resolved;
		public void Resolve() { resolved = true; }
	}

	public class Deferred<T> { }
}
