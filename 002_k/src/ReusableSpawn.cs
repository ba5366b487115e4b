/*
 * Base behaviour for a spawn with start and end points, int-keyed hit points, a grounded flag, and
 * overridable name and colour.
 */
using System.Collections.Generic;
using UnityEngine;
using FullInspector;

public class ReusableSpawn : BaseBehavior
{
    public Vector2 start;
    public Vector2 end;
    public Dictionary<int, SpawnSpot> hitPoints;
    public bool grounded;
    public virtual string namename()
    {
        return "Override plx";
    }

    public virtual Color color()
    {
        return Color.red;
    }
}
