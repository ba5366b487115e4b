/*
 * Blinks a UI Graphic: once more than blinkTime seconds of scaled frame time pass, the graphic
 * takes the pending visibility, which then flips.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blink : MonoBehaviour {

    float timer;
    Graphic text;
    public float blinkTime = 0.1f;

    bool visible = true;

    void Start () {
        text = GetComponent<Graphic>();
    }
    void Update () 
    {
        timer += Time.deltaTime;

        if(timer > blinkTime)
        {
            text.enabled = visible;
            visible = !visible;
            timer = 0;
        }
	}
}
