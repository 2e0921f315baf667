using System.Collections.Generic;

/// <summary>
/// Bullet specs by type. A closed bullet stays on its launcher.
/// </summary>
public class BulletSpec
{
    public enum TYPE
    {
        SHOT = 0,
        MELEE,
        MAX
    }

    public class Spec
    {
        public bool isClosed;
        public float speed;
    }

    public Dictionary<TYPE, Spec> m_specs = new Dictionary<TYPE, Spec>();

    public BulletSpec()
    {
        m_specs.Add(TYPE.SHOT, new Spec { isClosed = false, speed = 10.0f });
        m_specs.Add(TYPE.MELEE, new Spec { isClosed = true, speed = 0.0f });
    }
}
