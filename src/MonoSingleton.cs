using UnityEngine;

/// <summary>
/// One T in the scene. GetInstance finds it even on an inactive object, and makes a GameObject with T
/// only when there is none.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance = null;

    public static T GetInstance()
    {
        // A destroyed instance compares equal to null, so a new scene finds or makes its own.
        if (m_instance == null)
        {
            Object[] found = Resources.FindObjectsOfTypeAll(typeof(T));
            if (found.Length > 0)
            {
                m_instance = (T)found[0];
            }
            else
            {
                m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
        return m_instance;
    }
}
