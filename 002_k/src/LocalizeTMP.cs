/*
 * Sets this object's TextMeshProUGUI text once in Awake, from the localised string for
 * translationKey.
 */
using UnityEngine;

#pragma warning disable CS0618
public class LocalizeTMP : MonoBehaviour {
    public LocaleKey translationKey;

    void Awake() {
        GetComponent<TMPro.TextMeshProUGUI>().text = Localisation.StringForKey(translationKey);
    }
}
#pragma warning restore CS0618
