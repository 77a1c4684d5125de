using UnityEngine;

//This adjusts the numbers for players available to join based on whether or not the user has enough funds to play for real money room.
public class PlayerCounterP2P : MonoBehaviour
{
    int hostCount = 0;

    [SerializeField]
    UILabel hostCountLabel;

    /// <summary>
    /// This is a Photon callback message. The count is rebuilt from every listed room on each
    /// update.
    /// </summary>
    private void OnReceivedRoomListUpdate()
    {
        hostCount = 0;

        RoomInfo[] rooms = PhotonNetwork.GetRoomList();

        hostCount = rooms.Length;

        foreach (RoomInfo room in rooms)
        {
            // Every room must carry a bool "realMoney" custom property.
            if (!CheckSufficientFunds((bool)room.CustomProperties["realMoney"]))
                hostCount--;
        }

        if (hostCountLabel)
        {
            hostCountLabel.text = "Num players hosting: " + hostCount;
        }


    }

    /// <summary>
    /// Only a strictly positive balance counts. For example, with 3 rooms, 1 of them real-money,
    /// and a real balance of 0, the count is 2.
    /// </summary>
    bool CheckSufficientFunds(bool _isRealMoney)
    {
        if (_isRealMoney && GlobalVariables.userRealBalance > 0)
        {
            return true;
        }
        else if (!_isRealMoney && GlobalVariables.userBalance > 0)
        {
            return true;
        }

        else
            return false;
    }
}
