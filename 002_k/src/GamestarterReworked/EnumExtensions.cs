using System;

namespace GamestarterReworked.Common.Extensions
{
}

namespace GamestarterReworked.Common
{
}

public static class EnumExtensions
{
	/// <summary>
	/// True when value holds any bit of flag.
	/// </summary>
	public static bool IsFlagSet<T>(this T value, T flag) where T : struct, IConvertible
	{
		return (Convert.ToInt64(value) & Convert.ToInt64(flag)) != 0;
	}
}
