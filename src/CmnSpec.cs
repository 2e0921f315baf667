/*
 * Holds the bullet and actor spec tables and looks up a spec by its type. Both tables are created
 * in the constructor. The getters also create them if they are missing.
 */
using UnityEngine;

public class CmnSpec : Singleton<CmnSpec>
{
    public CmnSpec()
    {
        if (m_bullet == null)
        {
            m_bullet = new BulletSpec();
        }
        if (m_actor == null)
        {
            m_actor = new ActorSpec();
        }
    }

    public BulletSpec.Spec GetBulletSpec(BulletSpec.TYPE _type)
    {
        if (m_bullet == null)
        {
            m_bullet = new BulletSpec();
        }

        // When the type is out of range, the error is only logged. The lookup below still runs.
        if ((int)_type >= m_bullet.m_specs.Count)
        {
            Log.Error("Can't find bullet type: " + _type);
        }
        return m_bullet.m_specs[_type];
    }

    /// <summary>
    /// Assumes the constructor already created m_bullet. Unlike GetBulletSpec, there is no lazy
    /// creation here.
    /// </summary>
    public int GetNbBulletSpecs() { return m_bullet.m_specs.Count; }

    public ActorSpec.Spec GetActorSpec(ActorSpec.TYPE _type)
    {
        if (m_actor == null)
        {
            m_actor = new ActorSpec();
        }

        if ((int)_type >= m_actor.specs.Count)
        {
            Log.Error("Can't find actor type: " + _type);
        }
        return m_actor.specs[_type];
    }
    public int GetNbActorSpecs() { return m_actor.specs.Count; }

    public void PreLoad()
    {
    }

    private BulletSpec m_bullet = null;
    private ActorSpec m_actor = null;
}
