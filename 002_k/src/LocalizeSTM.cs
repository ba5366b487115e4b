/*
 * Sets this object's SuperTextMesh text once in Awake, from the localised string for
 * translationKey.
 */
using UnityEngine;

#pragma warning disable CS0618
public class LocalizeSTM : MonoBehaviour {
    public LocaleKey translationKey;

    void Awake() {
        GetComponent<SuperTextMesh>().Text = Localisation.StringForKey(translationKey);
    }
}
#pragma warning restore CS0618
