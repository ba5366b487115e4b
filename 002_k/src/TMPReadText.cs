using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Reveals a text a few letters at a time; reading stays true until the whole text shows.
/// </summary>
public class TMPReadText : MonoBehaviour {
	public TextMeshProUGUI label;
	public float lettersPerSecond = 40f;
	public bool reading;
	string fullText = string.Empty;

	public void ShowText(string text)
	{
		fullText = text;
		StopAllCoroutines();
		StartCoroutine(Read());
	}

	public void SkipToEnd()
	{
		StopAllCoroutines();
		label.text = fullText;
		reading = false;
	}

	IEnumerator Read()
	{
		reading = true;
		for (float shown = 0; shown < fullText.Length; shown += lettersPerSecond * Time.unscaledDeltaTime)
		{
			label.text = fullText.Substring(0, (int)shown);
			yield return null;
		}
		SkipToEnd();
	}
}
