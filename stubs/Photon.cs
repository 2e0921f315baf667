// Stand-in for Photon PUN and its server, written from this project's calls: one client, and an in-process
// server that holds rooms. Nothing goes over a network, and with no other client nothing calls
// OnPhotonSerializeView: remote copies are made and fed by whoever drives the scene.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public enum PeerState { PeerCreated, JoinedLobby, Joined }
public enum PhotonTargets { All }
public class PhotonPlayer { public int ID; }
public class PhotonMessageInfo { }

public class PhotonView : Photon.MonoBehaviour
{
    public bool isMine;

    /// <summary>
    /// Runs each [RPC] method of that name on this object, on every client in the room: here, this one.
    /// </summary>
    public void RPC(string _methodName, PhotonTargets _target, params object[] _parameters)
    {
        foreach (Component c in gameObject.m_components.ToArray())
        {
            MethodInfo m = Engine.Find(c.GetType(), _methodName);
            if (m != null && m.IsDefined(typeof(RPC)))
            {
                m.Invoke(c, _parameters);
            }
        }
    }
}

public class PhotonStream
{
    public bool isWriting = true;
    private readonly List<object> m_values = new List<object>();
    private int m_read = 0;

    public void SendNext(object _value) { m_values.Add(_value); }
    public object ReceiveNext() { return m_values[m_read++]; }
}

public static class PhotonNetwork
{
    private class Room
    {
        public string name;
        public string version;
        public int players;
    }

    // The server's rooms, and where this client stands.
    private static readonly List<Room> s_rooms = new List<Room>();
    private static Room s_room;
    private static string s_version;

    public static PeerState connectionStateDetailed { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer();

    /// <summary>
    /// Connects to the server and joins its lobby, as PUN does by itself.
    /// </summary>
    public static void ConnectUsingSettings(string _gameVersion)
    {
        s_version = _gameVersion;
        connectionStateDetailed = PeerState.JoinedLobby;
        Engine.Broadcast("OnJoinedLobby", null);
    }

    public static void JoinRandomRoom()
    {
        Room room = s_rooms.Find(r => r.version == s_version);
        if (room == null)
        {
            Engine.Broadcast("OnPhotonRandomJoinFailed", null);
            return;
        }
        Join(room);
    }

    /// <summary>
    /// A null name lets the server pick a unique one.
    /// </summary>
    public static void CreateRoom(string _roomName)
    {
        Room room = new Room { name = _roomName ?? "Room" + (s_rooms.Count + 1), version = s_version };
        s_rooms.Add(room);
        Join(room);
    }

    private static void Join(Room _room)
    {
        s_room = _room;
        player.ID = ++_room.players;
        connectionStateDetailed = PeerState.Joined;
        Engine.Broadcast("OnJoinedRoom", null);
    }

    public static GameObject Instantiate(string _prefabName, Vector3 _position, Quaternion _rotation, int _group)
    {
        GameObject prefab = Resources.Load(_prefabName) as GameObject;
        if (s_room == null || prefab == null || prefab.GetComponent<PhotonView>() == null)
        {
            Debug.LogError("Can't instantiate " + _prefabName + ": not in a room, or no prefab with a PhotonView there.");
            return null;
        }
        GameObject go = Engine.Spawn(prefab, _position, _rotation);
        go.GetComponent<PhotonView>().isMine = true;
        return go;
    }

    internal static void Reset()
    {
        s_rooms.Clear();
        s_room = null;
        connectionStateDetailed = PeerState.PeerCreated;
        player = new PhotonPlayer();
    }
}
