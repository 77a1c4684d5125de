using UnityEngine;
using UnityEngine.SceneManagement;

//This is for networking and must function like PlayerController. This is the overall observer that can dictate what
//the other players can do related to other players.
[RequireComponent(typeof(PhotonView))]
public class PlayerNetwork : MonoBehaviour
{
    //Reference this value via its value for code readability.
    public static PlayerNetwork Instance = null;

    public string PlayerName { get; private set; }

    private PhotonView PhotonView;
    private int PlayersInGame = 0;

    public string betAmount { get { return GlobalVariables.betAmount_P2P.ToString(); } }
    public string roomTitle;

    public int user_turn;
    public bool finalRound;
    public string[] playerName = new string[2];

    static PlayerNetwork _playerNetworkInstance;
    /// <summary>
    /// If no instance exists, this creates one. RequireComponent adds its PhotonView, and Awake
    /// registers the new instance before it is returned.
    /// </summary>
    static PlayerNetwork PlayerNetworkInstance
    {
        get
        {
            if(_playerNetworkInstance == null)
            {
                return new GameObject("PlayerNetwork").AddComponent<PlayerNetwork>();
            }

            else
            {
                return _playerNetworkInstance;
            }
        }
    }

    void Awake()
    {
        // A duplicate is destroyed before anything is set up, so only the first instance
        // subscribes to sceneLoaded.
        if (_playerNetworkInstance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        _playerNetworkInstance = this;

        DontDestroyOnLoad(this.gameObject);

        Instance = this;

        PhotonView = GetComponent<PhotonView>();

        //Specific view ID for the other player to receive the information from. Set default ID.
        //This view id belongs to another GameObject (other PhotonView), then calls from there might fail. -_-'
        //http://doc.photonengine.com/en/pun/current/reference/photonview
        PhotonView.viewID = 999;

        // The upper bound of the int overload is exclusive, so names run from Player#1000 to
        // Player#9998.
        PlayerName = "Player#" + Random.Range(1000, 9999);

        PhotonNetwork.sendRate = 60; //to the CloudRegion - typically 20 per second. 60 in this for faster networking results
        PhotonNetwork.sendRateOnSerialize = 30;//connected players - typically 10 per second

        //When scene is finished loading, it will run this function.
        SceneManager.sceneLoaded += OnSceneFinishedLoading;
    }

    public void OnSceneFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        if(scene.name == ("scNetworkGame"))
        {
            // The count is reset on every entry to the game scene, so arrivals from an earlier
            // match don't carry over.
            PlayersInGame = 0;

            if (PhotonNetwork.isMasterClient)
            {
                MasterLoadedGame();
            }
            else
            {
                NonMasterLoadedGame();
            }
        }
    }


    private void MasterLoadedGame()
    {
        // The master sends this to itself too, so its own arrival is part of the count.
        this.PhotonView.RPC("RPC_LoadedGameScene", PhotonTargets.MasterClient, PhotonNetwork.player);
        //Load all other client players into the game.
        this.PhotonView.RPC("RPC_LoadGameOthers", PhotonTargets.Others);
    }

    private void NonMasterLoadedGame()
    {
        this.PhotonView.RPC("RPC_LoadedGameScene", PhotonTargets.MasterClient, PhotonNetwork.player);
    }

    public void SetFinalRound()
    {
        // All includes the sender, so the local finalRound is also set through the RPC.
        this.PhotonView.RPC("RPC_SetFinalRound", PhotonTargets.All);
    }

    public void NotifyLeaveMatch()
    {
        this.PhotonView.RPC("RPC_NotifyLeaveMatch", PhotonTargets.Others);
    }

    public void RollDiceOpponent(int _randomA, int _randomB)
    {
        // Only the other clients receive the roll. There it is forwarded to
        // PlayerManagement.RollDiceClient.
        this.PhotonView.RPC("RPC_RollDiceOpponent", PhotonTargets.Others, _randomA, _randomB);
    }

    public void NotifyRematch()
    {
        this.PhotonView.RPC("RPC_NotifyRematch", PhotonTargets.Others);
    }

    public void NotifyReady()
    {
        this.PhotonView.RPC("RPC_NotifyReady", PhotonTargets.Others);
    }


    [PunRPC]
    private void RPC_RollDiceOpponent(int _randomA, int _randomB)
    {
        PlayerManagement.Instance.RollDiceClient(_randomA, _randomB);
    }

    //the game has been loaded in game scene. This does not actually take control of the player.
    [PunRPC]
    private void RPC_LoadGameOthers()
    {
        // After this load, the client's sceneLoaded handler reports its arrival to the master.
        PhotonNetwork.LoadLevel("scNetworkGame");
    }

    //[PUN RPC] - remote procedure call version for PhotonView system.
    //Check the existing RPC function names so we can use the same on here. All names require [PunRPC].
    [PunRPC]
    private void RPC_LoadedGameScene(PhotonPlayer photonPlayer)
    {
        // Only the master receives this.
        PlayersInGame++;

        // With 2 players, the second arrival triggers RPC_CreatePlayer once. A further arrival
        // gives 3, which does not match, so it is not sent again.
        if (PlayersInGame == PhotonNetwork.playerList.Length)
        {
            Debug.Log("All players are in the game scene.");
            this.PhotonView.RPC("RPC_CreatePlayer", PhotonTargets.All);
        }
    }

    public void NewHealth(PhotonPlayer photonPlayer, int health)
    {
        this.PhotonView.RPC("RPC_NewHealth", photonPlayer, health);
    }
    
    [PunRPC]
    private void RPC_CreatePlayer()
    {
    }

    [PunRPC]
    private void RPC_SetFinalRound()
    {
        finalRound = true;
        PlayerManagement.Instance.SetFinalRound();
    }

    [PunRPC]
    private void RPC_NotifyLeaveMatch()
    {
        Debug.Log("A Player is leaving the match...");
        // Rematch is cleared before the leaving flag is set.
        PlayerManagement.Instance.SetOpponentRematch(false);
        PlayerManagement.Instance.SetOpponentLeaving(true);
    }

    [PunRPC]
    private void RPC_NotifyRematch()
    {
        PlayerManagement.Instance.SetOpponentRematch(true);
    }

    [PunRPC]
    private void RPC_NotifyReady()
    {
        PlayerManagement.Instance.OpponentLoading = false;
    }

}
