/*
 * Pairs a PathPoint with a list of 3D positions stored for it, keeping both as the references
 * passed in.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PathPointCacheObject
{
    public PathPoint key;
    public List<Vector3> value;
    public PathPointCacheObject(PathPoint point, List<Vector3> values)
    {
        key = point;
        value = values;
    }
}
