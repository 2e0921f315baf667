/*
 * Drives the Unity-networking and Photon debug scenes one frame at a time through Frames.Run, then
 * compares the scene's state string or Engine.Logged with the expected text. Loopback TcpListeners
 * supply real ports: Listen binds port 0 so the OS picks a free one, and FreePort opens one and
 * then closes it, leaving a port that nothing answers on. The serialization checks pass one stream
 * to the owner and then to a copy, switching isWriting off between the two calls so that the copy
 * reads what the owner wrote.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Port 0 lets the OS pick any free loopback port, and Port reads the chosen port back after
    /// Start.
    /// </summary>
    private static TcpListener Listen()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        return listener;
    }

    /// <summary>
    /// LocalEndpoint gives the assigned port once the listener has started; before Start it would
    /// still show 0.
    /// </summary>
    private static int Port(TcpListener _listener) { return ((IPEndPoint)_listener.LocalEndpoint).Port; }

    /// <summary>
    /// Used where a test needs a port that had no listener a moment ago.
    /// </summary>
    private static int FreePort()
    {
        TcpListener listener = Listen();
        listener.Stop();
        return Port(listener);
    }

    [Fact]
    public void HostSpawnsThePlayerAtTheTypedPositionAndTheFormGoes()
    {
        Func<string> scene = Scenes.Build("NetworkControllerDebug");
        // field1 is the port, and field2 and field3 become the x and z of the spawn point, as the
        // expected pose shows.
        Frames.Run(scene, "field1=" + FreePort() + " field2=1.5 field3=2 click=host");
        // The extra empty frame lets the form go, so the state shows only the player.
        Assert.Equal(" player(1.50, 0.00, 2.00) hp=100", Frames.Run(scene, ""));
    }

    [Fact]
    public void ConnectSpawnsOnlyWhereALoopbackListenerAnswers()
    {
        TcpListener listener = Listen();
        int closed = FreePort();
        Func<string> scene = Scenes.Build("NetworkControllerDebug");

        // Against the closed port the form stays up with the typed fields, and no player is
        // spawned.
        Assert.Equal("[127.0.0.1] [" + closed + "] [0.0] [0.0] <host> <Connect>", Frames.Run(scene, "field0=127.0.0.1 field1=" + closed + " click=Connect", ""));
        Assert.Equal(" player(0.00, 0.00, 0.00) hp=100", Frames.Run(scene, "field1=" + Port(listener) + " click=Connect", ""));
        listener.Stop();
    }

    [Fact]
    public void OwnerMovesAndFiresCopiesReadHpFromTheStreamAndADepartedPlayerIsRemoved()
    {
        Func<string> scene = Scenes.Build("NetworkControllerDebug");
        Frames.Run(scene, "field1=" + FreePort() + " click=host");
        NetworkPlayerDebug owner = Scenes.Find<NetworkPlayerDebug>().Single();
        GameObject copy = (GameObject)GameObject.Instantiate(owner.gameObject);
        // With isMine cleared the copy acts as a remote player: in the next frame only the owner
        // moves and spends hp.
        copy.GetComponent<NetworkView>().isMine = false;
        // One frame of Horizontal=1 and Fire1 moves the owner 0.01 along x and costs it 3 hp, from
        // 100 to 97. The copy keeps the origin and full hp.
        Assert.Equal(" player(0.01, 0.00, 0.00) hp=97 player(0.00, 0.00, 0.00) hp=100", Frames.Run(scene, "Horizontal=1 Fire1"));

        BitStream stream = new BitStream();
        owner.gameObject.SendMessage("OnSerializeNetworkView", stream);
        // The same stream is switched to reading, so the copy takes in exactly what the owner
        // wrote.
        stream.isWriting = false;
        copy.SendMessage("OnSerializeNetworkView", stream);
        Assert.Equal(97, copy.GetComponent<NetworkPlayerDebug>().m_hp);

        Scenes.Find<NetworkControllerDebug>().Single().gameObject.SendMessage("OnPlayerDisconnected", Network.player);
        // The player left is the copy: its pose stayed at the origin while its hp was read as 97,
        // so the owner was removed.
        Assert.Equal(" player(0.00, 0.00, 0.00) hp=97", Frames.Run(scene, ""));
    }
}

public class PhotonTests
{
    [Fact]
    public void StartJoinsANewRoomWithAControllablePlayerThatShouts()
    {
        Func<string> scene = Scenes.Build("PhotonControllerDebug");
        // One empty frame is enough to join the room and spawn a controllable player with a Shout!
        // button.
        Assert.Equal("Joined <Shout!> player(0.00, 0.00, 0.00) hp=100 isControllable=True", Frames.Run(scene, ""));
        Frames.Run(scene, "click=Shout!");
        Assert.Equal("Name ID:1", Engine.Logged.Last());
    }

    [Fact]
    public void OnlyTheControllableActorMovesAndSpendsHp()
    {
        Func<string> scene = Scenes.Build("PhotonControllerDebug");
        Frames.Run(scene, "");
        // A second prefab instance is not controllable, so it stands in as another player's actor.
        GameObject.Instantiate(Resources.Load("Prefabs/Debug/PhotonDebugPrefab"));
        // In one frame the controllable actor moves 0.03 along x and loses 3 hp. The other actor
        // keeps the origin and 100 hp.
        Assert.Equal("Joined <Shout!> player(0.03, 0.00, 0.00) hp=97 isControllable=True player(0.00, 0.00, 0.00) hp=100 isControllable=False",
                     Frames.Run(scene, "Horizontal=1 Fire1"));
    }

    [Fact]
    public void ACopyReadsTheOwnersPoseAndHpAndEasesTowardIt()
    {
        Func<string> scene = Scenes.Build("PhotonControllerDebug");
        // The first frame joins and the second fires once, which leaves the owner at 97 hp.
        Frames.Run(scene, "", "Fire1");
        PhotonActorDebug owner = Scenes.Find<PhotonActorDebug>().Single();
        // The pose is set directly so that the serialized values are known: x=3, facing 90 degrees
        // about y.
        owner.transform.position = new Vector3(3.0f, 0.0f, 0.0f);
        owner.transform.rotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
        GameObject copy = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Debug/PhotonDebugPrefab"));

        PhotonStream stream = new PhotonStream();
        owner.gameObject.SendMessage("OnPhotonSerializeView", stream);
        stream.isWriting = false;
        copy.SendMessage("OnPhotonSerializeView", stream);

        // After one frame the copy already has hp 97 but has covered only 0.25 of the 3 units
        // toward x=3, so its position eases rather than jumps.
        Assert.Equal("Joined <Shout!> player(3.00, 0.00, 0.00) hp=97 isControllable=True player(0.25, 0.00, 0.00) hp=97 isControllable=False",
                     Frames.Run(scene, ""));
        // A positive y component shows the rotation has begun turning toward the owner's 90
        // degrees about y.
        Assert.True(copy.transform.rotation.y > 0.0f);
    }
}
