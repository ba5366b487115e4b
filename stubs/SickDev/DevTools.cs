// Stand-in for the SickDev DevTools plug-in: the game only imports its namespace.
namespace SickDev.DevTools
{
	static class DevConsole { }
}
