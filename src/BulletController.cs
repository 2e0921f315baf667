using UnityEngine;

/// <summary>
/// A bullet: starts at its launcher's pose and flies along its own forward at its spec's speed.
/// </summary>
public class BulletController : CmnBase
{
    private BulletSpec.Spec m_spec;

    public void Initialize(int _no, BulletSpec.TYPE _type, Transform _target, Transform _launcher, Transform _owner)
    {
        m_spec = CmnSpec.GetInstance().GetBulletSpec(_type);

        transform.position = _launcher.position;
        transform.rotation = _launcher.rotation;
    }

    void Update()
    {
        transform.Translate(0.0f, 0.0f, m_spec.speed * GetDeltaTime());
    }
}
