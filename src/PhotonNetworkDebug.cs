/*
 * Owned copies write their position, rotation and HP into the stream, and remote copies read those
 * values back and store them as targets. Each frame, a remote copy moves its pose toward the
 * stored target rather than jumping to it. The ShoutName RPC logs the player ID on whichever
 * client receives it.
 */
using UnityEngine;

/// <summary> Synchronize PhotonView's position, rotation and HP
/// </summary>
public class PhotonNetworkDebug : Photon.MonoBehaviour
{
    public Vector3 correctPlayerPos = Vector3.zero;
    public PhotonActorDebug m_actor;

    private Quaternion correctPlayerRot = Quaternion.identity;

    void Update()
    {
        if (!photonView.isMine)
        {
            // Each frame the copy closes deltaTime × 5 of the remaining gap. At 60 fps that is
            // about 8 percent per frame, so the copy trails the sender slightly.
            transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);
            transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * 5);
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // We own this player: send the others our data
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
            // The receiver reads values in the same order they are written here: position,
            // rotation, then HP. Adding a field means changing both branches together.
            stream.SendNext(m_actor.m_hp);
        }
        else
        {
            // Network player, receive data
            correctPlayerPos = (Vector3)stream.ReceiveNext();
            correctPlayerRot = (Quaternion)stream.ReceiveNext();
            // The unboxing cast needs an int, which matches what the writer sends.
            m_actor.m_hp = (int)stream.ReceiveNext();
        }
    }

    [RPC]
    void ShoutName()
    {
        // PhotonNetwork.player is the local player, so each client logs its own ID and not the
        // caller's.
        Log.Info("Name ID:" + PhotonNetwork.player.ID);
    }
}
