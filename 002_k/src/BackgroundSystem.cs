/*
 * Spawns the background prefab and sets the camera clear colour for a track environment. It
 * chooses a variant from a seeded random generator, so the same seed gives the same background.
 * Only one background instance is kept, and each new one replaces the last.
 */
using FullInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSystem : BaseBehavior
{
	static BackgroundSystem _singleton;

	public static BackgroundSystem singleton
	{
		// Outside play mode Awake may not have run, so the scene is searched instead.
		get {
			if (Application.isPlaying) {
				return _singleton;
			} else {
				return FindObjectOfType<BackgroundSystem>();
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		_singleton = this;
	}

	public Dictionary<TrackEnvironment, Color> colors;

	GameObject currentBackground;

    System.Random random;

    public void Setup(int seed, TrackEnvironment environment)
    {
        random = new System.Random(seed);

        string background;


        switch (environment)
        {
            case TrackEnvironment.Desert:
                // Next(1, 3) excludes 3, so the result is Sand1 or Sand2.
                background = "Sand" + random.Next(1, 3);
                break;

            case TrackEnvironment.Snow:
                background = "Snow";
                break;
            
            case TrackEnvironment.Jungle:
                background = "Jungle";
                break;
            
            case TrackEnvironment.Fire:
                background = "Fire" + random.Next(1, 3);
                break;
            default:
                background = "Sand" + random.Next(1, 3);
                break;
        }
	
        // colors needs an entry for every environment passed in, or the lookup throws.
        Camera.main.backgroundColor = colors[environment];
        
        SetBackground(background);
    }

    public void SetBackground(string background)
	{
		if (currentBackground != null)
		{
			Destroy(currentBackground);
		}

		currentBackground = Instantiate(Resources.Load("Prefabs/Backgrounds/" + background)) as GameObject;
	}
}
