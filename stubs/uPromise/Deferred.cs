// Stand-in for the uPromise library's deferreds: the game makes them and resolves the plain one;
// nothing waits on them, so resolving one does nothing.
namespace uPromise
{
	public class Deferred
	{
		public void Resolve() { }
	}

	public class Deferred<T> { }
}
