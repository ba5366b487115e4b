/*
 * Controls the retry bar: Show and Hide play its menu tweens in and out, and Retry restarts the
 * scene through the game's in-game UI.
 */
using Mkey;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class RepairUI : MonoBehaviour {

	//显示重试按钮
	public MenuTween[] menuItems;

	public SuperTextMesh repairCostLabel;

	void Start()
	{	
		UpdateRepairCost();	
	}

	void UpdateRepairCost()
	{
		
	}

	//不再使用金币计算
	public void RepairByCoins()
	{
	}

	public void RepairByAd()
	{
	}

	public void Retry()
	{
        Game.singleton.inGameUI.RestartScene();
	}

	//显示重试按钮栏
	public void ShowRepairUI ()
	{
		foreach(MenuTween t in menuItems)
			t.startTween();
	}

	public void HideRepairUI ()
	{
		foreach(MenuTween t in menuItems)
			t.reverseTween();
	}
}
