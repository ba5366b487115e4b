/*
 * Receives 2D trigger entries, but its handler body is empty.
 */
using UnityEngine;

public class BulletTriggerReporter : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
