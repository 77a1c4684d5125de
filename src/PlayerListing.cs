using UnityEngine;
using UnityEngine.UI;

public class PlayerListing : MonoBehaviour
{

    [SerializeField]
    private Text _playerName;

    [SerializeField]
    private UILabel _playerNameButton;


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
	/// Both labels show the given player's name, and slot 0 of playerName is overwritten with the
	/// local userName each time.
	/// </summary>
	public void ApplyPhotonPlayer(PhotonPlayer photonPlayer)
    {
        PhotonPlayer = photonPlayer;

        if (PlayerName != null)
        {
            PlayerName.text = photonPlayer.NickName;
        }

        if (PlayerNameButton != null)
        {
            PlayerNameButton.text = photonPlayer.NickName;
        }

        PlayerNetwork.Instance.playerName[0] = GlobalVariables.userName;
    }
}
