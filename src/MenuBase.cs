using UnityEngine;

/// <summary>
/// Cursor handling of the menus: the Vertical axis moves the cursor one step, wrapping, at most once
/// every SELECT_TIME seconds of real time while it is held.
/// </summary>
public class MenuBase : MonoBehaviour
{
    private readonly float  SELECT_TIME = 0.2f;

    private float           m_selectTime = 0.0f;
    private bool            m_isReverse = false;

    /// <summary>
    /// Up is +1; reversed, up is -1, as a list drawn top-down needs.
    /// </summary>
    protected void SetReverse(bool _isReverse)
    {
        m_isReverse = _isReverse;
    }

    /// <summary>
    /// Clears the timer, so the first push after the menu shows moves at once.
    /// </summary>
    protected void OnEnableBase()
    {
        m_selectTime = -SELECT_TIME;
    }

    protected void UpdateMenu(ref int _cursor, int _max)
    {
        float axis = Input.GetAxis("Vertical");

        if (Mathf.Abs(axis) > 0.5f && m_selectTime + SELECT_TIME < Time.realtimeSinceStartup)
        {
            int step = (axis > 0.0f) ? 1 : -1;
            if (m_isReverse)
            {
                step = -step;
            }
            _cursor = (_cursor + step + _max) % _max;

            m_selectTime = Time.realtimeSinceStartup;
        }
    }
}
