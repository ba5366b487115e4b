/*
 * Applies a decaying random shake to this transform's local position and z rotation. Shake adds
 * strength to the static instance and replaces its decay speed and rotation factor. Each
 * LateUpdate lerps the strengths toward zero, picks a random sign per axis and scales the result
 * by Time.timeScale, so a paused game shows no shake. ImpactDelay briefly slows game time and then
 * restores it.
 */
using System;
using UnityEngine;

[Serializable]
public class Shakr : MonoBehaviour
{
    public float shakeStrenghtX;
    public float shakeStrenghtY;
    public float shakeDuration;
    public float lerpSpeed;
    public float rotationMultiplier;

    float randomSwitch;
    float multiplierx;
    float multipliery;

    static Shakr singleton;

    static Utils.DelayedFunction wl;

    void Awake()
    {
        singleton = this;
    }
    
    // Use this for initialization
    void Start()
    {
        // Zeroes the inspector strengths so nothing shakes at start; rotationMultiplier keeps its
        // inspector value.
        lerpSpeed = 0;
        shakeStrenghtX = 0;
        shakeStrenghtY = 0;
    }

    void LateUpdate()
    {
        shakeStrenghtX = Mathf.Lerp(shakeStrenghtX, 0, Time.deltaTime * lerpSpeed);
        shakeStrenghtY = Mathf.Lerp(shakeStrenghtY, 0, Time.deltaTime * lerpSpeed);

        randomSwitch = UnityEngine.Random.Range(0f, 1f);
        if (randomSwitch < 0.5f)
        {
            multiplierx = -1f;
        }

        if (randomSwitch >= 0.5f)
        {
            multiplierx = 1f;
        }

        randomSwitch = UnityEngine.Random.Range(0f, 1f);
        if (randomSwitch < 0.5f)
        {
            multipliery = -1f;
        }

        if (randomSwitch >= 0.5f)
        {
            multipliery = 1f;
        }

        transform.localPosition = new Vector3(
            shakeStrenghtX * multiplierx * Time.timeScale,
            shakeStrenghtY * multipliery * Time.timeScale, 0);

        // Rotation uses the Y strength with the X sign. Example: Y strength 0.1 with a multiplier
        // of 0.5 gives 5 degrees.
        transform.localEulerAngles = new Vector3(0, 0, shakeStrenghtY * multiplierx * rotationMultiplier * 100f *  Time.timeScale);
    }

    public static void ImpactDelay()
    {
        Game.singleton.SetTimeScale(0.02f);
        Utils.DelayedBlock(() =>
        {
            Game.singleton.RestorePreviousTimeScale(0.5f);
        }, 0.005f);
    }

    public static void Shake(float xStrength, float yStrength, float speed, float rotationStrength)
    {
        // Calls made before any Shakr has run Awake are ignored.
        if (singleton == null)
        {
            return;
        }
        // Strengths add up, so repeated shakes stack before decaying.
        singleton.shakeStrenghtX += xStrength;
        singleton.shakeStrenghtY += yStrength;

        singleton.lerpSpeed = speed;
        singleton.rotationMultiplier = rotationStrength;
    }
}
