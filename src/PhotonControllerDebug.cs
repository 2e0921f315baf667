/*
 * A Photon test bootstrap. It connects using the project settings and joins a random room once in
 * the lobby, or creates an unnamed room if none can be joined. It then spawns a controllable
 * PhotonDebugPrefab and keeps that prefab's PhotonView. OnGUI shows the connection state, and once
 * the client has joined it offers a button that sends a ShoutName RPC to all clients.
 */
using UnityEngine;

public class PhotonControllerDebug : Photon.MonoBehaviour
{
    private PhotonView m_photonView;

    // Use this for initialization
    void Start()
    {
        // "0.1" is the game version string passed to Photon.
        PhotonNetwork.ConnectUsingSettings("0.1");
    }

    //ロビーに入ったら
    void OnJoinedLobby()
    {
        UnityEngine.Debug.Log("JoinRandom");
        PhotonNetwork.JoinRandomRoom();
    }
    
    void OnPhotonRandomJoinFailed()
    {
        // Passing null as the name asks Photon to create a room with a generated name, so this
        // client becomes the first one in it.
        PhotonNetwork.CreateRoom(null);
    }

    //部屋に入ったら
    void OnJoinedRoom()
    {
        GameObject player = PhotonNetwork.Instantiate("Prefabs/Debug/PhotonDebugPrefab", Vector3.zero, Quaternion.identity, 0);
        PhotonActorDebug actor = player.GetSafeComponent<PhotonActorDebug>();
        // Only the local spawn is marked controllable. Copies spawned by other clients stay
        // passive.
        actor.isControllable = true;

        // Stays null until a room is joined. The Shout button is only drawn in the Joined state,
        // after this has been set.
        m_photonView = player.GetComponent<PhotonView>();
    }

    void OnGUI()
    {
        GUILayout.Label(PhotonNetwork.connectionStateDetailed.ToString());


        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            if ( GUILayout.Button("Shout!") )
            {
                // Every client, including this one, runs ShoutName on its own copy of this view.
                m_photonView.RPC("ShoutName", PhotonTargets.All);
            }
        }
    }
}
