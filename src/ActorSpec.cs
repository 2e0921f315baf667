using System.Collections.Generic;

/// <summary>
/// Actor specs by type.
/// </summary>
public class ActorSpec
{
    public enum TYPE
    {
        PLAYER = 0,
        MAX
    }

    public class Spec
    {
        public int hp;
    }

    private Dictionary<TYPE, Spec> m_specs = new Dictionary<TYPE, Spec>();

    public ActorSpec()
    {
        m_specs.Add(TYPE.PLAYER, new Spec { hp = 100 });
    }

    public Dictionary<TYPE, Spec> specs
    {
        get { return m_specs; }
    }
}
