/*
 * Publishes the most recently awakened garage as a static singleton. Start schedules two timed
 * calls, and StartCarFast clears the car's target transform.
 */
using UnityEngine;

public class Garage : MonoBehaviour
{
    public static Garage singleton;

    public CarControl car;

    void Awake()
    {
        singleton = this;
    }

    void Start()
    {
        Invoke("StartCar", 0.5f);
        Invoke("HaltCar", 1.785f);
    }

    void StartCar()
    {
    }

    public void StartCarFast()
    {
        car.targetTransform = null;
    }

    void HaltCar()
    {
    }
}
