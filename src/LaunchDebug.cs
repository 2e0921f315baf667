/*
 * On any key press, creates an instance of the bullet prefab, initializes it with m_type and this
 * transform, and attaches it under this object. The bullet spec is fetched to read isClosed.
 */
using UnityEngine;

public class LaunchDebug : MonoBehaviour
{
    public GameObject       m_bulletPrefab;
    public BulletSpec.TYPE  m_type;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.anyKeyDown)
        {
            // Throws or logs if m_type is not in the spec table, as handled in
            // CmnSpec.GetBulletSpec.
            BulletSpec.Spec spec = CmnSpec.GetInstance().GetBulletSpec(m_type);

            // 弾の作成
            GameObject go = GameObject.Instantiate(m_bulletPrefab) as GameObject;
            BulletController controller = go.GetSafeComponent<BulletController>();
            controller.Initialize(0, m_type, null, transform, transform);

            go.transform.parent = transform;
            go.SetActive(true);

            if (spec.isClosed)
            {
                go.transform.parent = this.transform;
            }
        }
	}
}
