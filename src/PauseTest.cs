using UnityEngine;

public class PauseTest : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Any key, mouse buttons included, flips the shared pause flag.
        if (Input.anyKeyDown)
        {
            MonoSingleton<CmnConfig>.GetInstance().isPause = !MonoSingleton<CmnConfig>.GetInstance().isPause;
        }

        if (MonoSingleton<CmnConfig>.GetInstance().isPause == true)
        {
            return;
        }
	}
}
