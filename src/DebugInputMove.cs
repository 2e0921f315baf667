/*
 * A debug mover driven by the Horizontal and Vertical axes. Every frame it moves the object in
 * local X and Z by axis times SPEED. Each DECIDE press adds a single-frame lift of SPEED. R puts
 * the object back at its start position, and collision and trigger events are logged.
 */
using UnityEngine;

public class DebugInputMove : MonoBehaviour
{
    public float SPEED = 0.1f;

    private Vector3 m_initialPos = Vector3.zero;

    void Awake()
    {
        // Requests the CmnConfig singleton before Update, whose CmnInput call reads it on every
        // frame.
        MonoSingleton<CmnConfig>.GetInstance();
    }

    // Use this for initialization
    void Start ()
    {
        m_initialPos = transform.localPosition;
    }
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 pos = new Vector3(0.0f, 0.0f, 0.0f);
        // Movement is not scaled by frame time, so the distance covered each second depends on the
        // frame rate.
        pos.x = Input.GetAxis("Horizontal") * SPEED;
        pos.z = Input.GetAxis("Vertical") * SPEED;

        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            pos.y = SPEED;
        }

        transform.Translate(pos.x, pos.y, pos.z);

        // 再スタート
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Only the position is restored. Rotation and any drift in Y stay as they are.
            transform.localPosition = m_initialPos;
        }
	}

    void OnCollisionEnter( Collision col )
    {
        Log.Info("Enter");
    }
    void OnCollisionExit( Collision col )
    {
        Log.Info("Exit");
    }

    void OnTriggerEnter(Collider col)
    {
        Log.Info("Trigger");
    }
}
