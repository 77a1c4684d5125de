/*
 * Shows the opponent's roll on this side and scores it. Each activation flips the shared turn flag
 * taken from PlayerNetwork, the public RollDice lights one face per die from the given indices,
 * and three seconds later DestroyDice either stores the total under the PlayerPrefs key
 * diceServerResult as the first roll of a pair or compares it with that stored roll and shows the
 * result. The object then deactivates itself, so the next activation runs OnEnable again for the
 * next roll.
 */
using UnityEngine;
using System.Collections;

public class DiceMovementClient : MonoBehaviour 
{
    // Dice with dots
    [SerializeField]
    private GameObject[] diceA = new GameObject[6];        // Array to hold prefabs

    // Dice with dots
    [SerializeField]
    private GameObject[] diceB = new GameObject[6];        // Array to hold prefabs

    [SerializeField]
    DisableChildren dieOne;

    [SerializeField]
    DisableChildren dieTwo;

    /// <summary>
    /// Total of both dice, written by RollDice and read by DestroyDice after its wait.
    /// </summary>
    private int diceResultNum;

    private bool isWin;

    private bool isDraw;

	/// <summary>
	/// Static turn flag, 0 or 1 after OnEnable; DestroyDice treats 1 as the first roll of a pair
	/// and 0 as the second.
	/// </summary>
	private static int count = 0;

	private string betAmount;
	
	void OnEnable()
    {
        // DestroyDice only ever sets these true, so each roll starts them false.
        isWin = false;

        isDraw = false;

		// Flips the turn: user_turn 0 becomes 1, and 1 or more becomes 0.
		count = PlayerNetwork.Instance.user_turn;

        count++;
        if (count > 1)
        {
            count = 0;
        }

		betAmount = PlayerNetwork.Instance.betAmount;

		// Written back so the next roller, host or client, reads the flipped value.
		PlayerNetwork.Instance.user_turn = count;

        PlayerManagement.Instance.TurnOffPlayerTurnText();

        // Stays true until DestroyDice finishes scoring and clears it.
        PlayerManagement.Instance.OpponentRolled = true;

        StartCoroutine( DestroyDice() );

	}

	public void RollDice(int _randomA, int _randomB)
    {
        // Indices are zero-based faces, so 2 is added: indices 2 and 4 are faces 3 and 5, total 8.
        diceResultNum = _randomA + _randomB + 2;

        #region First Dice
        // Only indices 0 to 5 activate a face object; any other value shows nothing for that die.
        switch (_randomA)
        {
            case 0:
                {
                    diceA[_randomA].SetActive(true);
                    break;
                }
            case 1:
                {
                    diceA[_randomA].SetActive(true);
                    break;
                }
            case 2:
                {
                    diceA[_randomA].SetActive(true);
                    break;
                }
            case 3:
                {
                    diceA[_randomA].SetActive(true);

                    break;
                }
            case 4:
                {
                    diceA[_randomA].SetActive(true);
                    break;
                }
            case 5:
                {
                    diceA[_randomA].SetActive(true);
                    break;
                }
            default:
                {
                    break;
                }

        }
        #endregion

        #region Second Dice
        switch (_randomB)
        {
            case 0:
                {
                    diceB[_randomB].SetActive(true);
                    break;
                }
            case 1:
                {
                    diceB[_randomB].SetActive(true);
                    break;
                }
            case 2:
                {
                    diceB[_randomB].SetActive(true);
                    break;
                }
            case 3:
                {
                    diceB[_randomB].SetActive(true);
                    break;
                }
            case 4:
                {
                    diceB[_randomB].SetActive(true);

                    break;
                }
            case 5:
                {
                    diceB[_randomB].SetActive(true);
                    break;
                }
            default:
                {
                    break;
                }
        }
        #endregion
	}

	IEnumerator DestroyDice()
	{
		// diceResultNum is read only after this wait, so RollDice has to run within it for this
		// roll's own total to be scored.
		yield return new WaitForSeconds (3f);

        // Second roll of the pair: scored against the first roll kept in PlayerPrefs.
        if ( count == 0 )
        {
            PlayerManagement.Instance.ActivateScoreTween( diceResultNum );
            yield return new WaitForSeconds(1.2f);

            PlayerManagement.Instance.DisplayDiceResult(PlayerPrefs.GetInt("diceServerResult").ToString(), diceResultNum.ToString());

            // An equal total also sets isDraw below, with isWin left false.
            if ( diceResultNum < PlayerPrefs.GetInt("diceServerResult") )
            {
                isWin = true;
            }
            else
            {
                isWin = false;
            }

            if (diceResultNum == PlayerPrefs.GetInt("diceServerResult"))
            {
                isDraw = true;
            }

            yield return new WaitForSeconds(0.4f);

            

            PlayerManagement.Instance.ResultView( isWin, isDraw, betAmount );
        }
        else
        {
            // First roll of the pair: the total is saved and written out so the second roll can
            // compare with it, then the auto-roll timer starts.
            PlayerPrefs.SetInt("diceServerResult", diceResultNum);
            PlayerPrefs.Save();
            PlayerManagement.Instance.ActivateScoreTween( diceResultNum );
            yield return new WaitForSeconds(1.2f);

            PlayerManagement.Instance.DisplayDiceResult(diceResultNum.ToString(), null);

            PlayerManagement.Instance.StartAutoRollTimer();
        }

        PlayerManagement.Instance.OpponentRolled = false;

        // Hiding the faces and then this object resets the dice; the next SetActive(true) starts a
        // new roll through OnEnable.
        dieOne.DeactivateChildren();
        dieTwo.DeactivateChildren();

        gameObject.SetActive(false);
	}
}
