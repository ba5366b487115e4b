// Stand-in for the Mkey plug-in: the game only imports its namespace.
namespace Mkey
{
	static class Placeholder { }
}
