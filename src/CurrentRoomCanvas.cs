/*
 * Lets only the master client start the match by loading scNetworkGame. The delayed variant first
 * closes and hides the room, so nobody else can find or join it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentRoomCanvas : MonoBehaviour
{
    public void OnClickStartSync()
    {
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        PhotonNetwork.LoadLevel("scNetworkGame");
    }

    public void OnClickStartDelayed()
    {
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        // Closing stops new joins and hiding removes the room from listings; both happen before
        // the level load.
        PhotonNetwork.room.IsOpen = false;
        PhotonNetwork.room.IsVisible = false;

        PhotonNetwork.LoadLevel("scNetworkGame");
    }
}
