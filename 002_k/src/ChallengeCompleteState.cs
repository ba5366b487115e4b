/*
 * Three challenge completion levels; None is 0, the default value.
 */
using UnityEngine;

public enum ChallengeCompleteState{
	None, Partial, Done
}
