using UnityEngine;

// General resource types
public enum GeneralResourceType { Obstacle, Plant, RockFormation, Deco1, Deco2, Flag, Checkpoint, Start, Finish } ;
