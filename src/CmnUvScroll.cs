using UnityEngine;

/// <summary>
/// Steps the texture offset by m_uvShiftSize every m_spanTime seconds.
/// </summary>
public class CmnUvScroll : MonoBehaviour
{
	[SerializeField] private float m_spanTime = 1;
    [SerializeField] private Vector2 m_uvShiftSize = new Vector2(1.0f, 0.25f);

    private Renderer m_renderer;
    private float m_time = 0.0f;

    private Vector3 m_ofs = new Vector2(0.0f, 0.0f);
	
	// Use this for initialization
	void Start ()
	{
        m_renderer = GetComponent<Renderer>();
        // A random starting phase keeps instances from stepping on the same frame.
        m_time = Random.Range(0.0f, m_spanTime);
    }
	
	// Update is called once per frame
	void Update ()
	{
        m_time += Time.deltaTime;
        if (m_time > m_spanTime )
        {
            // Wraps at 1, the width of the texture. With 0.25, y runs 0.25, 0.5, 0.75 and then back
            // to 0. With 1.0 or 0, x always lands on 0.
            m_ofs.x = Mathf.Repeat(m_ofs.x + m_uvShiftSize.x, 1.0f);
            m_ofs.y = Mathf.Repeat(m_ofs.y + m_uvShiftSize.y, 1.0f);
            // material gives this renderer its own copy on first use, so each instance scrolls on
            // its own phase without moving the others.
            m_renderer.material.SetTextureOffset("_MainTex", m_ofs);

            m_time = 0.0f;
        }
	}
}
