using UnityEngine;

// General terrain types
public enum GeneralTerrainType { MainTrack, SecondaryTrack, MetalPathTrack } ;
