/*
 * Holds the sprite renderers that draw a wheel, its hydraulics and its backings.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
	public SpriteRenderer sprite;
	public SpriteRenderer hydraulics;
	public SpriteRenderer frontWheelBacking;
	public SpriteRenderer behindWheelBacking;

}
