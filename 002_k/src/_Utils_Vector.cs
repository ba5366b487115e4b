using UnityEngine;

public static class _Utils_Vector
{
    /// <summary>
    /// Multiplies component by component.
    /// </summary>
    public static Vector2 Multiply(Vector2 a, Vector2 b)
    {
        return new Vector2(a.x * b.x, a.y * b.y);
    }
}
