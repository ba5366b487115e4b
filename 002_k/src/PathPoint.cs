/*
 * Represents one 2D path point with an incoming and an outgoing control handle, and a flag can
 * disable each handle. The constructors enable both handles, neither handle, or exactly one, and
 * Clone copies every field into a new instance.
 */
using System;
using UnityEngine;

[Serializable]
public class PathPoint : ICloneable
{
    public Vector2 position;
    public Vector2 inControlPoint;
    public Vector2 outControlPoint;
    public bool disableInControlPoint;
    public bool disableOutControlPoint;
    /// <summary>
    /// Both handles stay enabled because the disable flags keep their default of false.
    /// </summary>
    public PathPoint(Vector2 position, Vector2 inControlPoint, Vector2 outControlPoint)
    {
        this.position = position;
        this.inControlPoint = inControlPoint;
        this.outControlPoint = outControlPoint;
    }

    /// <summary>
    /// The handle positions keep Vector2's default of zero and are marked as disabled.
    /// </summary>
    public PathPoint(Vector2 position)
    {
        this.position = position;
        disableInControlPoint = true;
        disableOutControlPoint = true;
    }

    /// <summary>
    /// controlPoint fills whichever handle stays enabled: the out handle when the in handle is disabled,
    /// otherwise the in handle, and the other is disabled.
    /// </summary>
    public PathPoint(Vector2 position, Vector2 controlPoint, bool disableInControlPoint)
    {
        this.position = position;
        if (disableInControlPoint)
        {
            this.disableInControlPoint = true;
            outControlPoint = controlPoint;
        }
        else
        {
            disableOutControlPoint = true;
            inControlPoint = controlPoint;
        }
    }

    public object Clone()
    {
        PathPoint pp = new PathPoint(position, inControlPoint, outControlPoint);
        // The three-argument constructor leaves both flags false, so the flags are copied
        // afterwards.
        pp.disableInControlPoint = disableInControlPoint;
        pp.disableOutControlPoint = disableOutControlPoint;
        return pp;
    }
}
