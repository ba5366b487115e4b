using UnityEngine;

public static partial class Registry
{
	public static void Register()
	{
		Race();
		Garage();
		Hub();
		Galaxy();
		Extras();
	}
	static partial void Race();
	static partial void Garage();
	static partial void Hub();
	static partial void Galaxy();
	static partial void Extras();
}
