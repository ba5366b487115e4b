/*
 * Track sprite kinds in desert, snow, jungle and fire groups, numbered on from DesertTrack = 0, so
 * SnowTrack is 8.
 */
using UnityEngine;

// Sprite path types
public enum PathSpriteType {
    // Desert
    DesertTrack = 0,
    SandTrack,
    RampPath,
    RampPathNoFill,
    TopLoop,
    StoneWall,
    TemplePath,
    TemplePlatform,

    // Snow
    SnowTrack,
    SnowSandTrack,
    SnowMetalPath,

    // Jungle
    JungleTrack,
    JungleMetalPath,
    JungleWood,

    // Fire
    LavaRockTrack,
    FireLavaTrack,
    FireMetalPath
};
