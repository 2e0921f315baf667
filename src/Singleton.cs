/// <summary>
/// A plain class made once, on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T m_instance = null;

    public static T GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new T();
        }
        return m_instance;
    }
}
