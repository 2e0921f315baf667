using UnityEngine;

/// <summary>
/// Photon test actor. Only the copy flagged controllable reads input; remote copies get position
/// and HP from PhotonNetworkDebug.
/// </summary>
public class PhotonActorDebug : CmnBase
{
    public int m_hp = 100;
    /// <summary>
    /// PhotonControllerDebug sets this on the locally spawned player only.
    /// </summary>
    public bool isControllable;

    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update()
    {
        if (isControllable)
        {
            // Units per second, since movement is scaled by GetDeltaTime.
            float speed = 2.0f;
            //移動処理
            Vector3 mov = Vector3.zero;

            //横移動
            mov.x = Input.GetAxis("Horizontal") * GetDeltaTime() * speed;

            //縦移動
            mov.z = Input.GetAxis("Vertical") * GetDeltaTime() * speed;

            //反映
            this.transform.localPosition += mov;

            //攻撃したらHpを減らす
            if (Input.GetButtonDown("Fire1"))
            {
                m_hp -= 3;
            }
        }
    }

}
