/*
 * A test harness for Unity's built-in networking. While the object is not connected, OnGUI shows
 * fields for the host address, port and spawn X and Z, plus host and connect buttons. Once the
 * server starts or the client connects, that side spawns its own player prefab at the entered
 * position. The connection flag hides the GUI after connecting and shows it again after a
 * disconnect.
 */
using UnityEngine;




public class NetworkControllerDebug : CmnBase
{
    //hostのあるIPアドレス
    private bool m_isConnected = false;
    private string m_port = "28564";
    private string m_hostIpAddr = "192.168.0.3";

    public bool m_isHost;

    //プレイヤーの出現位置
    private string m_posX = "0.0";
    private string m_posZ = "0.0";

    //プレイヤーのプレハブ
    public GameObject m_prefab;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    //----------NetWorkイベント----------
    //接続サーバの開始成功するとサーバ側コールバック
    public void OnServerInitialized()
    {
        m_isConnected = true;
        //指定した位置にプレーヤーを生成
        Network.Instantiate(m_prefab, new Vector3(float.Parse(m_posX), 0, float.Parse(m_posZ)), this.transform.rotation, 1);
    }

    //サーバ接続成功したらクライアント側のコールバック
    public void OnConnectedToServer()
    {
        m_isConnected = true;
        //指定した位置にプレーヤーを生成
        Network.Instantiate(m_prefab, new Vector3(float.Parse(m_posX), 0, float.Parse(m_posZ)), this.transform.rotation, 1);
    }

    public void OnDisconnectedFromServer()
    {
        // Clearing the flag brings the connection GUI back.
        m_isConnected = false;
    }

    public void OnPlayerDisconnected(NetworkPlayer pl)
    {
        //プレーヤーのネットワーク上のデータを削除する
        Network.DestroyPlayerObjects(pl);
    }

    public void OnGUI()
    {
        //接続未完了なら
        if (!m_isConnected)
        {
            m_hostIpAddr = GUI.TextField(new Rect(10, 10, 90, 20), m_hostIpAddr);
            m_port = GUI.TextField(new Rect(10, 40, 90, 20), m_port);
            m_posX = GUI.TextField(new Rect(10, 120, 40, 20), m_posX);
            m_posZ = GUI.TextField(new Rect(60, 120, 40, 20), m_posZ);

            if (GUI.Button(new Rect(10, 150, 90, 20), "host"))
            {
                // Allows one incoming connection and does not use NAT. int.Parse throws if the
                // port text is not an integer.
                Network.InitializeServer(1, int.Parse(m_port), false);
            }

            if (GUI.Button(new Rect(10, 180, 90, 20), "Connect"))
            {
                Network.Connect(m_hostIpAddr, int.Parse(m_port));
            }
        }
    }
}
