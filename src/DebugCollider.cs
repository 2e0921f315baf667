/*
 * Writes a log line each time another collider enters this object's trigger.
 */
using UnityEngine;

public class DebugCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider _collider)
    {
        Log.Info("hit hero trigger enter.");
    }
}
