/*
 * Holds armor, flip and speed numbers and a rarity for one part.
 */
using UnityEngine;

public class CarPart : MonoBehaviour
{
	public int armor;
	public int flip;
	public int speed;

	public Rarity rarity;
}
