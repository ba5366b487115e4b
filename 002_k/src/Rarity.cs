/*
 * Three rarity tiers numbered 0 to 2: Common, Rare, Legendary.
 */
using UnityEngine;

public enum Rarity { Common, Rare, Legendary };
