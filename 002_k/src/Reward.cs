/*
 * Holds a reference to the UI Image that displays a reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class Reward : MonoBehaviour
{
	public Image	image;

}
