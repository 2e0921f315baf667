/*
 * A networked test player. Only the instance this peer owns moves with the axes and loses 3 HP per
 * Fire1 press. OnSerializeNetworkView sends the owner's HP, and every other copy overwrites its
 * own HP with the value it receives.
 */
using UnityEngine;




public class NetworkPlayerDebug : CmnBase
{
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        //自分が作ったプレーヤーならば移動、攻撃をする
        if (GetComponent<NetworkView>().isMine)
        {
            float speed = 0.5f;
            //移動処理
            Vector3 mov = Vector3.zero;
            //横移動
            mov.x = Input.GetAxis("Horizontal") * GetDeltaTime() * speed;
            mov.z = Input.GetAxis("Vertical") * GetDeltaTime() * speed;
            transform.localPosition += mov;

            //攻撃したらHpを減らす
            if (Input.GetButtonDown("Fire1"))
            {
                m_hp -= 3;
            }
        }
    }

    void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
    {
        if (stream.isWriting)
        {
            //送信
            int sendHp = m_hp;
            // Serialize with ref writes the value when the stream is writing and reads into it
            // when the stream is reading. That is why the same call appears in both branches.
            stream.Serialize(ref sendHp);
        }
        else
        {
            //受信
            int receivedHp = 0;
            stream.Serialize(ref receivedHp);

            //データ反映
            m_hp = receivedHp;
        }
    }
    
    public int m_hp = 100;
}
