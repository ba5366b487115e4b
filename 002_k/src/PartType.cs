/*
 * Part kinds start at Back = 1, so Character is 8 and 0 matches no member.
 */
using UnityEngine;

public enum PartType { Back = 1, Middle, Front, Wheel, Gun, Decoration, Paint, Character }
