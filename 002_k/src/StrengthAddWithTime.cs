using UnityEngine;
using UnityEngine.UI;

public class StrengthAddWithTime : MonoBehaviour
{
	[SerializeField]
	private Text currentStrengthText;
	
	private int currentStrength;
	private float timeLast;
	private float secondsSinceRefill = 0;
	

	void Start () 
	{
	}
	/// <summary>
	/// Adds the offline energy from needAddStrength, capped at 20. At 20 or above, nothing changes.
	/// </summary>
	public void AddLeaveEnergy()
	{
		currentStrength = PlayerPrefs.GetInt("Strength");
		
		if(currentStrength<20)
		{
			if(PlayerPrefs.GetInt("needAddStrength")+currentStrength>=20)
			{
				PlayerPrefs.SetInt("Strength",20);
			}
			else if(PlayerPrefs.GetInt("needAddStrength")+currentStrength<20)
			{
				PlayerPrefs.SetInt("Strength",PlayerPrefs.GetInt("needAddStrength")+currentStrength);
			}
			
		}
		
	}
	
	/// <summary>
	/// Online refill of one point after just over 360 s of play, up to 20, counted from the stored
	/// energy, which spending and ads change meanwhile.
	/// </summary>
	void Update () 
	{
		currentStrength = PlayerPrefs.GetInt("Strength");
		if(currentStrength<20)
		{
			if(secondsSinceRefill<=360)
			{
				secondsSinceRefill += Time.deltaTime;
			}
			else
			{
				currentStrength++;
				secondsSinceRefill =0;
				PlayerPrefs.SetInt("Strength", currentStrength);
			}
			if (PlayerPrefs.GetInt("Strength") < 0)
			{
				PlayerPrefs.SetInt("Strength",0);
			}
		}
	}
}
