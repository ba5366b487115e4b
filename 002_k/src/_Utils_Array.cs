/*
 * Copies an array's elements into a new List of that type.
 */
using System.Collections.Generic;

public static class _Utils_Array
{
    public static List<T> ToList<T>(T[] array)
    {
        return new List<T>(array);
    }
}
