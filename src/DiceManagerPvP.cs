using UnityEngine;
using System.Collections;

/// <summary>
/// Rolls this player's dice, the object with DiceMovementHost that stays inactive between rolls:
/// from the roll buttons, or for the opponent when its turn runs out with nobody rolling.
/// </summary>
public class DiceManagerPvP : MonoBehaviour
{
    [SerializeField]
    private GameObject dice;

    [SerializeField]
    private float autoRollTime = 10.0f;

    private bool rolling;

    private bool opponentRolled;

    // Rolls so far; every turn starts after a roll, so a timer can tell whether its turn is still on.
    private int rolls;

    public bool OpponentRolled
    {
        get { return opponentRolled; }
        set
        {
            opponentRolled = value;
            if (value)
            {
                rolls++;
            }
        }
    }

    /// <summary>
    /// Called by both roll buttons.
    /// </summary>
    public void RollDice()
    {
        Roll(false);
    }

    /// <summary>
    /// DiceMovementHost.OnEnable rolls and sends the faces; it inverts the result of a roll made
    /// for the opponent.
    /// </summary>
    private void Roll(bool _autoRoll)
    {
        PlayerManagement.Instance.DeactivateButton();

        rolling = true;
        rolls++;

        dice.GetComponent<DiceMovementHost>().AutoRoll = _autoRoll;
        dice.SetActive(true);
    }

    public void DeactivateRolled()
    {
        rolling = false;
    }

    /// <summary>
    /// Started on both clients at every turn. Once the opponent has left, its turns are rolled
    /// this way, which keeps a lone player's match going.
    /// </summary>
    public IEnumerator AutoRollTimer()
    {
        int rollsAtStart = rolls;

        yield return new WaitForSeconds(autoRollTime);

        if (rolls != rollsAtStart || rolling || opponentRolled)
        {
            yield break;
        }

        // Turn 0 belongs to the player who started as master, turn 1 to the other.
        bool myTurn = PlayerManagement.Instance.StartedAsMaster == (PlayerNetwork.Instance.user_turn == 0);

        if (!myTurn)
        {
            Roll(true);
        }
        else if (PhotonNetwork.playerList.Length > 1)
        {
            // The opponent's client rolls this turn, so this player may not roll it too.
            PlayerManagement.Instance.DeactivateButton();
        }
    }
}
