using UnityEngine;

public class FallTest : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Falls 0.1 units per frame by moving the transform directly, not through physics forces.
        transform.Translate(0, -0.1f, 0);
	}
    /// <summary>
    /// Collision callbacks need a Rigidbody on one side.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        Log.Info("Enter");
    }
    void OnCollisionExit(Collision col)
    {
        Log.Info("Exit");
    }

    void OnTriggerEnter(Collider col)
    {
        Log.Info("Trigger");
    }
}
