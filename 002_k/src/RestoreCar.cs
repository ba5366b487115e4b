/*
 * Counts rewarded-ad completions toward restoring health. TryAdRestoreHealth tags the ad type, and
 * AdRestoreHealth restores the combat target on every second completion.
 */
using UnityEngine;
using TMPro;

public class RestoreCar : MonoBehaviour {

    public TextMeshProUGUI schedule;
    int scheduleNum;
    private string scheduleStr = "0 / 2";
    public CombatTarget combatTarget;
    public static RestoreCar singleton;

    private void Awake()
    {
        singleton = this;
    }
    public void TryAdRestoreHealth()
    {
        InteractiveManager.AdType = "AdRestoreHealth";
        InteractiveManager.Instance.ShowVideoAD();
    }

    public void AdRestoreHealth()
    {
        // E.g. the first call gives count 1 and label 1; the second reaches 2, so the count resets
        // to 0, the label shows 0 and health is restored.
        scheduleNum = scheduleNum + 1;

        if(scheduleNum < 2)
        {
            schedule.text = scheduleNum.ToString();
        }

        if (scheduleNum == 2)
        {
            scheduleNum = 0;

            schedule.text = "0";
            combatTarget.RestoreHealth();
        }
    }

    void Start () {
    }
	
	void Update () {
		
	}
}
