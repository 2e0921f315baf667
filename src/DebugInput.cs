using UnityEngine;

public class DebugInput : MonoBehaviour
{
    public UIInput  m_input;

	// Use this for initialization
	void Start ()
    {
        // Focuses the field at start so typing goes in without a click.
        m_input.isSelected = true;
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
