/*
 * A tank-style debug controller. The Vertical axis moves the object along its own Z axis by
 * MOV_SPEED per frame, and the Horizontal axis turns it around Y by ROT_SPEED degrees per frame. R
 * resets the local position and sets the world rotation back to zero. Collision and trigger events
 * are logged.
 */
using UnityEngine;

public class DebugInputMoveRot : MonoBehaviour
{
    public float MOV_SPEED = 0.01f;
    public float ROT_SPEED = 2.0f;

    private Vector3 m_initialPos = Vector3.zero;

    // Use this for initialization
    void Start ()
    {
        m_initialPos = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
        pos.x = 0;
        pos.y = 0;
        pos.z = Input.GetAxis("Vertical") * MOV_SPEED;

        transform.Translate(pos.x, pos.y, pos.z);
        // At full axis input with ROT_SPEED 2, the object turns 2 degrees per frame, which is 120
        // degrees per second at 60 fps.
        transform.Rotate(0.0f, Input.GetAxis("Horizontal") * ROT_SPEED, 0.0f);

        // 再スタート
        if (Input.GetKeyDown(KeyCode.R))
        {
            transform.localPosition = m_initialPos;
            transform.eulerAngles = Vector3.zero;
        }
	}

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
