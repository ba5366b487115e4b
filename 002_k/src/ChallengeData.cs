/*
 * Defines an asset, creatable from the editor menu, that holds one challenge's track, planet,
 * replay, seed, rewards and map placement. Its challengeName keys its saved progress in
 * ChallengesSaveData.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Challenge Name", menuName = "RW/New Challenge", order = 1)]
public class ChallengeData : FullInspector.BaseScriptableObject 
{
	public string				challengeName;
	
	public TrackEnvironment		planet;
	public System.Collections.Generic.List<TrackPart> track;
	public TextAsset			replayData;
	public string				seed;
	public int					coinReward;
	public int					junkReward;
	public bool					rewardChallenger;
	public Sprite				challenger;
	public Material				paint;
	public Vector2				galaxyPosition;
	public Sprite				challengerPortrait;
	public bool					boss;
}
