/*
 * Keeps one listing object under this transform for each player in the current Photon room and
 * starts the match once a second player is listed. Photon callbacks drive it: joining rebuilds
 * every listing from PhotonNetwork.playerList, a connect or disconnect adds or removes one, and
 * PlayerJoinedRoom removes any existing listing for the same player before adding a new one. When
 * two listings exist, the master client closes and hides the room and loads scNetworkGame. The
 * leave button, a master client change and a mobile pause all leave the room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerLayoutGroup : MonoBehaviour
{  
    [SerializeField]
    private GameObject _playerListingPrefab;

    /// <summary>
    /// Set when a mobile pause leaves the room, cleared on resume.
    /// </summary>
    private bool wasPaused;

    [SerializeField]
    private GameObject splashScreen;

    [SerializeField]
    private GameObject creatingRoomPanel;

    [SerializeField]
    private GameObject hostingPanel;

    [SerializeField]
    private GameObject roomList;

    /// <summary>
    /// Listings in the order they were added; PlayerLeftRoom finds entries by their PhotonPlayer.
    /// </summary>
    private List<PlayerListing> _playerListings = new List<PlayerListing>();

    private GameObject PlayerListingPrefab
    {
        get { return _playerListingPrefab; }
    }

    private List<PlayerListing> PlayerListings
    {
        get { return _playerListings; }
    }

    void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        // Leaves the room whenever the master client changes.
        PhotonNetwork.LeaveRoom(true);
    }

    void OnJoinedRoom()
    {
        Debug.Log("OnJoinedRoom");
        // Clears every listing under this transform, and the list of them, before the room's player
        // list is rebuilt below.
        foreach (Transform item in transform)
        {
            Debug.Log("onJoinedRoom : " + item.name);
            // Destroy takes effect at the end of the frame, so the children being iterated stay in
            // place during the loop.
            Destroy(item.gameObject);
        }
        PlayerListings.Clear();

        if (MainCanvasManager.Instance.CurrentRoomCanvas != null)
        {
            // Making the room canvas the last sibling draws it after its siblings, on top.
            MainCanvasManager.Instance.CurrentRoomCanvas.transform.SetAsLastSibling();
        }

        PhotonPlayer[] photonPlayers = PhotonNetwork.playerList;
        for (int i = 0; i < photonPlayers.Length; i++)
        {
            PlayerJoinedRoom(photonPlayers[i]);
            // Slot i follows the player's position in playerList, so playerName needs at least as
            // many slots as the room has players.
            PlayerNetwork.Instance.playerName[i] = photonPlayers[i].NickName;
        }

        // Only the master swaps the room-creation panel for the hosting panel.
        if(PhotonNetwork.isMasterClient)
        {
            creatingRoomPanel.SetActive(false);
            hostingPanel.SetActive(true);
        }
    }

    void OnPhotonPlayerConnected(PhotonPlayer photonPlayer)
    {
        PlayerJoinedRoom(photonPlayer);
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer photonPlayer)
    {
        PlayerLeftRoom(photonPlayer);

        // Calls LobbyCanvas.JoinRoomFailed after removing the listing, on any player's disconnect.
        FindObjectOfType<LobbyCanvas>().JoinRoomFailed();
    }

    private void PlayerJoinedRoom(PhotonPlayer photonPlayer)
    {
        if (photonPlayer == null)
        {
            return;
        }

        // Removing first keeps at most one listing per player if the same player is reported
        // twice.
        PlayerLeftRoom(photonPlayer);

        GameObject playerListingObj = Instantiate(PlayerListingPrefab);
        // Passing false keeps the prefab's local position, rotation and scale instead of its world
        // placement.
        playerListingObj.transform.SetParent(transform, false);

        PlayerListing playerListing = playerListingObj.GetComponent<PlayerListing>();
        playerListing.ApplyPhotonPlayer(photonPlayer);
        

        PlayerListings.Add(playerListing);

        // The second listing starts the match; non-master clients return here and leave the level
        // load to the master.
        if( PlayerListings.Count > 1 )
        {
            if( PhotonNetwork.isMasterClient == false )
            {
                return;
            }

            PhotonNetwork.room.IsOpen = false;
            PhotonNetwork.room.IsVisible = false;

            PhotonNetwork.LoadLevel("scNetworkGame");
        }
    }

    private void PlayerLeftRoom(PhotonPlayer photonPlayer)
    {
        // Matches by reference; -1 means no listing exists and nothing is removed.
        int index = PlayerListings.FindIndex(x => x.PhotonPlayer == photonPlayer);
        if (index != -1)
        {
            Destroy(PlayerListings[index].gameObject);
            PlayerListings.RemoveAt(index);
        }
    }

    public void OnClickRoomState()
    {
        if (PhotonNetwork.isMasterClient == false)
        {
            return;
        }

        // Toggles open and keeps visibility equal to it, so a closed room is also hidden.
        PhotonNetwork.room.IsOpen = !PhotonNetwork.room.IsOpen;
        PhotonNetwork.room.IsVisible = PhotonNetwork.room.IsOpen;
    }

   public void OnClickLeaveRoom()
    {
        // Leaves the room, then swaps the hosting panel for the splash screen and room list when
        // those are assigned.
        PhotonNetwork.LeaveRoom(true);

        hostingPanel.SetActive(false);

        if (splashScreen != null)
        {
            splashScreen.SetActive(true);
        }
        else
        {
            Debug.Log("splashScreen not set!");
        }

        if (roomList != null)
        {
            roomList.SetActive(true);
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only on mobile: a pause leaves the room, disconnects and loads scSelection; resuming
        // only clears the flag.
        if (pauseStatus && GlobalVariables.isMobile)
        {
            wasPaused = true;
            OnClickLeaveRoom();
            PhotonNetwork.Disconnect();
            SceneManager.LoadScene("scSelection");           
        }
        else if (wasPaused && !pauseStatus)
        {
            wasPaused = false;
        }
    }

    void OnLeftRoom()
    {
        Debug.Log("Left the room");
    }
}
