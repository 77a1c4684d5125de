/*
 * Shows one room player's nickname in a listing row and remembers which PhotonPlayer the row
 * stands for, which PlayerLayoutGroup uses to find and remove it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerListing : MonoBehaviour
{

    [SerializeField]
    private Text _playerName;

    [SerializeField]
    private UILabel _playerNameButton;


    /// <summary>
    /// Set only through ApplyPhotonPlayer.
    /// </summary>
    public PhotonPlayer PhotonPlayer { get; private set; }

    private Text PlayerName
    {
        get { return _playerName; }
    }

    private UILabel PlayerNameButton
    {
        get { return _playerNameButton; }
    }

	/// <summary>
	/// Both labels show the given player's name, and playerName keeps it in the player's playerList
	/// slot.
	/// </summary>
	public void ApplyPhotonPlayer(PhotonPlayer photonPlayer)
    {
        // Stored first so PlayerLayoutGroup.PlayerLeftRoom can match this row to its player by
        // reference.
        PhotonPlayer = photonPlayer;

        // Either label may be left unassigned; each one is filled only if set.
        if (PlayerName != null)
        {
            PlayerName.text = photonPlayer.NickName;
        }

        if (PlayerNameButton != null)
        {
            PlayerNameButton.text = photonPlayer.NickName;
        }

        PlayerNetwork.Instance.playerName[System.Array.IndexOf(PhotonNetwork.playerList, photonPlayer)] = photonPlayer.NickName;
    }
}
