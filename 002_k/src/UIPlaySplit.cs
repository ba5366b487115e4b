/*
 * Shows and hides a menu for starting a daily race or, once enough trophies are earned, the galaxy
 * map. Showing the menu activates the object, plays the tweens and dims the background. Hiding it
 * reverses these steps and deactivates the object when the first tween's reverse completes.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIPlaySplit : MonoBehaviour
{
	public MenuTween[]	menuTweens;
	public DimmerPanel	dimmer;
	public GameObject	galaxyMapLock;
	public Image		galaxyMapImage;
	public GameObject	galaxyButton;
	public TextMeshProUGUI	trophiesRemainingLabel;
	public bool visible;

	void Start()
	{
		Disable();
	}

	public void ShowSplitChoice()
	{
		Enable();
		visible	= true;
		
		foreach(MenuTween mt in menuTweens)
			mt.startTween();
		
		dimmer.Dim(0.5f);

		//daily starts always, galaxy map is locked till trophy requirement is fulfilled
		var remaining = GameValues.GALAXY_MAP_TROPHY_REQUIREMENT - UserData.TotalTrophies;
		// For example, a requirement of 10 with 7 trophies leaves 3, which hides the galaxy button
		// and shows x3.
		if (remaining > 0)
		{
			galaxyButton.SetActive(false);
			trophiesRemainingLabel.text = "x" + remaining;
		}
		else
		{
			galaxyButton.SetActive(true);
			galaxyMapLock.SetActive(false);
			galaxyMapImage.color = Color.white;
		}
	}

	void Update()
	{
		if(visible && Input.GetKeyDown(KeyCode.Escape))
			HideSplitChoice();
	}

	public void HideSplitChoice()
	{		
		foreach(MenuTween mt in menuTweens)
			mt.reverseTween();
		
		dimmer.Dim(0);
		
		// Disable runs when this reverse completes, so the panel stays active while it animates
		// out.
		menuTweens[0].reverseTween().setOnComplete(Disable);
		visible = false;
	}

	void Disable()
	{
		gameObject.SetActive(false);
	}

	void Enable()
	{
		gameObject.SetActive(true);
	}
	
	public void PlayDaily()
	{
		HideSplitChoice();
		PlayerShipEvents.singleton.startRace();
		
		CustomAnalytics.singleton.LogEvent("split_daily_opened");
	}

	public void PlayGalaxyMap()
	{
		var remaining = GameValues.GALAXY_MAP_TROPHY_REQUIREMENT - UserData.TotalTrophies;
		if (remaining > 0) return;

		HideSplitChoice();
		PlayerShipEvents.singleton.StartGalaxyMap();
		
		CustomAnalytics.singleton.LogEvent("split_galaxymap_opened");
	}
}
