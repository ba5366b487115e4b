using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class GetNetTime : MonoBehaviour {
	public DateTime time;
	public string timeURL = "http://cgi.im.qq.com/cgi-bin/cgi_svrtime";
	private float totalSec = 60F*60;
	public StrengthAddWithTime addWithTime;
	
	public void GetNetTimes ()
	{
		PlayerPrefs.SetInt("StrengthHalve",2);
		StartCoroutine(GetTime ());
	}
	IEnumerator GetTime ()
	{
		
		WWW www = new WWW (timeURL);
		yield return www;
		string timeStr=string.Empty;
		try
		{
			// The first two characters are skipped, and the rest is read as milliseconds since
			// 1970.
			timeStr = www.text.Substring(2);//服务器返回时间

		}
		catch(Exception)
		{
			

		}
		
		time = DateTime.MinValue;//DateTime 类的MinValue 字段表示最小可能的 DateTime 值，它等效于 0001 年 1 月 1 日 0:00:00.000（公历）。
		// The epoch is converted to local time, so this time and the stored one are both local.
		DateTime startTime=TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));//该方法将当前时区的 Universal Time (UTC) 转换为本地时间。
		time = startTime.AddMilliseconds (Convert.ToDouble (timeStr));
		Debug.Log("time00="+time);
		TimeInterval();
	}
	/// <summary>
	/// The first run only records the time. Later runs grant one energy per 360 s since the stored
	/// time and then store the new time less the remainder. For example, 1000 s gives 2, and the
	/// 280 s remainder counts towards the next point.
	/// </summary>
	void TimeInterval()
	{
		if(!PlayerPrefs.HasKey("timeInvterval"))
		{
			PlayerPrefs.SetString ("timeInvterval",time.ToString ());
		}
		else
		{
			
			int secondsPerEnergy=360;//需添加的体力值数量默认1点/360s
			
			TimeSpan elapsed = time.Subtract(Convert.ToDateTime(PlayerPrefs.GetString ("timeInvterval")));//当前时间与贮存时间的间隔
			PlayerPrefs.SetString ("timeInvterval",time.AddSeconds (-((int)elapsed.TotalSeconds % secondsPerEnergy)).ToString ());
			int elapsedSeconds = (int)elapsed.TotalSeconds;
			int energyToAdd = elapsedSeconds/secondsPerEnergy;
			PlayerPrefs.SetInt ("needAddStrength",energyToAdd);
			Debug.Log ("需添加的体力值："+energyToAdd);
			
			addWithTime.AddLeaveEnergy();//将离开期间的体力值补充
		}
	}
}
