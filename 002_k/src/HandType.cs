/*
 * Two input kinds: Tap is 0 and Hold is 1.
 */
using UnityEngine;

public enum HandType { Tap, Hold }
