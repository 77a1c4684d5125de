/*
 * Drives a simpler two-player dice screen. Each client sees only its own roll button, and rolling
 * spawns a networked dice object. A result view applies the stake to the local balance and shows a
 * win or lose panel until CloseResultView hides it and refreshes the balance display.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManagementNGUI : MonoBehaviour {
    public static PlayerManagementNGUI Instance;

    public GameObject masterRollButton, guestRollButton;

    public UILabel DiceResultA, DiceResultB;


    public GameObject winResultView, loseResultView;
    public UILabel earnMoneyWin, earnMoneyLose;

    [SerializeField]
    private ButtonManager_P2P buttonManager;


    void Awake()
    {
        Instance = this;

        if (PhotonNetwork.isMasterClient)
        {
            masterRollButton.SetActive(true);
            guestRollButton.SetActive(false);
        }
        else
        {
            masterRollButton.SetActive(false);
            guestRollButton.SetActive(true);
        }
    }

    public void DisplayDiceResult(string a, string b)
    {
        DiceResultA.text = a;
        DiceResultB.text = b;
    }

    public void Master_RollDiceButton()
    {
        // Only the master may roll, and only when the turn is not 1; the dice prefab is then
        // spawned through PhotonNetwork.Instantiate so it appears for the room.
        if (!PhotonNetwork.isMasterClient)
            return;

		if (PlayerNetwork.Instance.user_turn == 1)
			return;

		float randomY = Random.Range (0f, 0f);

		PhotonNetwork.Instantiate("Prefabs/Dice", Vector3.up * randomY, Quaternion.identity, 0);
    }

    public void Guest_RollDiceButton()
    {
        if (PhotonNetwork.isMasterClient)
            return;

		if (PlayerNetwork.Instance.user_turn == 0)
			return;

		float randomY = Random.Range (0.5f, 0.5f);

		PhotonNetwork.Instantiate("Prefabs/Dice", Vector3.up * randomY, Quaternion.identity, 0);
    }

    public void ResultView(bool isWin, bool isDraw, string betAmount)
    {
        Debug.Log("ResultView_ betAmount" + PlayerNetwork.Instance.betAmount);

        float balance = GlobalVariables.userBalance;
        // betAmount must parse as an integer, or this throws before any label changes.
        int bettedAmount = int.Parse(betAmount);

        // A draw zeroes both labels, shows no panel and leaves the balance unchanged. With a stake
        // of 20, a win raises the balance by 20 and a loss lowers it by 20.
        if (isDraw)
        {
            earnMoneyWin.text = "0";
            earnMoneyLose.text = "0";
        }
        else if (isWin)
        {
            earnMoneyWin.text = "+" + PlayerNetwork.Instance.betAmount;
            balance += bettedAmount;
            winResultView.SetActive(true);
        }
        else
        {
            earnMoneyLose.text = "-" + PlayerNetwork.Instance.betAmount;
            balance -= bettedAmount;
            loseResultView.SetActive(true);
        }

        GlobalVariables.userBalance = balance;
    }

    public void CloseResultView()
    {
        winResultView.SetActive(false);
        loseResultView.SetActive(false);

        buttonManager.DisplayBalance();
    }
}
