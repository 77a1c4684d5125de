/*
 * Rolls the local player's dice and scores them. Each activation flips the shared turn flag, takes
 * the next total from the RandomNumber object's listRandomPlayerA, splits it into two face indices
 * in SetDiceValues, passes those indices to PlayerNetwork.RollDiceOpponent and shows them locally
 * through RollDice. Three seconds later DestroyDice either stores the total under the PlayerPrefs
 * key diceServerResult as the first roll of a pair, or compares it with the stored first roll and
 * shows the result. The object then deactivates itself, so each roll is one activation.
 */
using UnityEngine;
using System.Collections;

public class DiceMovementHost : MonoBehaviour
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
    /// Static read position in listRandomPlayerA, shared by all instances and kept across
    /// activations; it wraps to 0 after index 999 is used.
    /// </summary>
    private static int randomIndex;

    /// <summary>
    /// Zero-based face index of the first die, 0 to 5, set by SetDiceValues; randomA + randomB + 2
    /// equals diceResultNum.
    /// </summary>
    private int randomA;

    private int randomB;

    /// <summary>
    /// Total for this roll, taken from the list rather than computed from the dice; the dice are
    /// then chosen to match it.
    /// </summary>
    private int diceResultNum;

    private bool isWin;

    private bool isDraw;

    /// <summary>
    /// Static turn flag, 0 or 1 after OnEnable; 1 makes DestroyDice store the roll, 0 makes it
    /// score.
    /// </summary>
    private static int count = 0;

    /// <summary>
    /// When set, the win flag is inverted just before the result is shown; nothing in this class
    /// clears it again.
    /// </summary>
    private bool autoRoll;

    private string betAmount;

    private RandomNumber randomNumberGenerator;

    public bool AutoRoll
    {
        set
        {
            autoRoll = value;
        }
    }

    void OnEnable()
    {
        // The lookup by name runs only while no component is held; after that the found
        // RandomNumber is reused. It expects an object named Random carrying that component.
        if (!randomNumberGenerator)
        {
            randomNumberGenerator = GameObject.Find("Random").GetComponent<RandomNumber>();
        }

        // DestroyDice only sets these true, so each roll starts them false.
        isDraw = false;

        isWin = false;

        // Flips the turn: user_turn 0 becomes 1, and 1 or more becomes 0.
        count = PlayerNetwork.Instance.user_turn;

        count++;
        if (count > 1)
        {
            count = 0;
        }

        betAmount = PlayerNetwork.Instance.betAmount;
        
		// Post-increment reads the current slot and then advances, so slot 0 is used first, then
		// 1, and so on through 999.
		diceResultNum = randomNumberGenerator.listRandomPlayerA[randomIndex++];
        if (randomIndex == 1000)
        {
            randomIndex = 0;
        }

        // Must run before the next two calls, which both read the randomA and randomB fields it
        // sets.
        SetDiceValues(diceResultNum);

        // The same indices go to the opponent and to the local display, so both show the same two
        // faces.
        PlayerNetwork.Instance.RollDiceOpponent(randomA, randomB);

        RollDice(randomA, randomB);

        // Written back after the roll so the next roller, host or client, reads the flipped value.
        PlayerNetwork.Instance.user_turn = count;

        PlayerManagement.Instance.TurnOffPlayerTurnText();

        // Scoring waits in a coroutine so the dice stay visible for three seconds first.
        StartCoroutine(DestroyDice());
    }

    /// <summary>
    /// Picks two zero-based face indices whose sum plus 2 equals the total, choosing evenly among
    /// the possible pairs. Range with int arguments returns 0 up to n-1. The switch reads the field
    /// diceResultNum, which OnEnable set to the same value as the argument. A total outside 2 to 12
    /// reaches default and leaves the indices from the previous roll.
    /// </summary>
    private void SetDiceValues(int _diceResultNum)
    {
        switch (diceResultNum)
        {
            // Total 2 has one pair: faces 1 and 1.
            case 2:
                {
                    randomA = 0;
                    randomB = 0;
                    break;
                }
            case 3:
                {
                    // Total 3: temp 0 gives faces 1 and 2, temp 1 gives faces 2 and 1.
                    int temp = UnityEngine.Random.Range(0, 2);
                    if (temp == 0)
                    {
                        randomA = 0;
                        randomB = 1;
                    }
                    else
                    {
                        randomA = 1;
                        randomB = 0;
                    }

                    break;
                }
            case 4:
                {
                    // Total 4: three pairs, faces 1+3, 3+1 and 2+2, one for each temp value 0, 1
                    // and 2.
                    int temp = UnityEngine.Random.Range(0, 3);
                    if (temp == 0)
                    {
                        randomA = 0;
                        randomB = 2;
                    }
                    else if (temp == 1)
                    {
                        randomA = 2;
                        randomB = 0;
                    }
                    else
                    {
                        randomA = 1;
                        randomB = 1;
                    }

                    break;
                }
            case 5:
                {
                    // Total 5: four pairs; for example temp 1 gives indices 1 and 2, which are
                    // faces 2 and 3.
                    int temp = UnityEngine.Random.Range(0, 4);

                    if (temp == 0)
                    {
                        randomA = 0;
                        randomB = 3;
                    }
                    else if (temp == 1)
                    {
                        randomA = 1;
                        randomB = 2;
                    }
                    else if (temp == 2)
                    {
                        randomA = 2;
                        randomB = 1;
                    }
                    else
                    {
                        randomA = 3;
                        randomB = 0;
                    }

                    break;
                }
            case 6:
                {
                    // Total 6: five pairs; temp 2 gives indices 2 and 2, faces 3 and 3.
                    int temp = UnityEngine.Random.Range(0, 5);

                    if (temp == 0)
                    {
                        randomA = 0;
                        randomB = 4;
                    }
                    else if (temp == 1)
                    {
                        randomA = 1;
                        randomB = 3;
                    }
                    else if (temp == 2)
                    {
                        randomA = 2;
                        randomB = 2;
                    }
                    else if (temp == 3)
                    {
                        randomA = 3;
                        randomB = 1;
                    }
                    else
                    {
                        randomA = 4;
                        randomB = 0;
                    }

                    break;
                }
            case 7:
                {
                    // Total 7: six pairs, one per temp value 0 to 5, running from faces 1+6 to
                    // 6+1.
                    int temp = UnityEngine.Random.Range(0, 6);

                    if (temp == 0)
                    {
                        randomA = 0;
                        randomB = 5;
                    }
                    else if (temp == 1)
                    {
                        randomA = 1;
                        randomB = 4;
                    }
                    else if (temp == 2)
                    {
                        randomA = 2;
                        randomB = 3;
                    }
                    else if (temp == 3)
                    {
                        randomA = 3;
                        randomB = 2;
                    }
                    else if (temp == 4)
                    {
                        randomA = 4;
                        randomB = 1;
                    }
                    else
                    {
                        randomA = 5;
                        randomB = 0;
                    }

                    break;
                }
            case 8:
                {
                    // Total 8: five pairs starting at index 1, because index 0 (face 1) would need
                    // a face 7; temp 0 gives faces 2 and 6.
                    int temp = UnityEngine.Random.Range(0, 5);

                    if (temp == 0)
                    {
                        randomA = 1;
                        randomB = 5;
                    }
                    else if (temp == 1)
                    {
                        randomA = 2;
                        randomB = 4;
                    }
                    else if (temp == 2)
                    {
                        randomA = 3;
                        randomB = 3;
                    }
                    else if (temp == 3)
                    {
                        randomA = 4;
                        randomB = 2;
                    }
                    else
                    {
                        randomA = 5;
                        randomB = 1;
                    }
                    break;
                }
            case 9:
                {
                    // Total 9: four pairs, from faces 3+6 to 6+3.
                    int temp = UnityEngine.Random.Range(0, 4);

                    if (temp == 0)
                    {
                        randomA = 2;
                        randomB = 5;
                    }
                    else if (temp == 1)
                    {
                        randomA = 3;
                        randomB = 4;
                    }
                    else if (temp == 2)
                    {
                        randomA = 4;
                        randomB = 3;
                    }
                    else
                    {
                        randomA = 5;
                        randomB = 2;
                    }

                    break;
                }
            case 10:
                {
                    // Total 10: three pairs; temp 1 gives faces 5 and 5.
                    int temp = UnityEngine.Random.Range(0, 3);

                    if (temp == 0)
                    {
                        randomA = 3;
                        randomB = 5;
                    }
                    else if (temp == 1)
                    {
                        randomA = 4;
                        randomB = 4;
                    }
                    else
                    {
                        randomA = 5;
                        randomB = 3;
                    }

                    break;
                }
            case 11:
                {
                    // Total 11: faces 5+6 or 6+5.
                    int temp = UnityEngine.Random.Range(0, 2);

                    if (temp == 0)
                    {
                        randomA = 4;
                        randomB = 5;
                    }
                    else
                    {
                        randomA = 5;
                        randomB = 4;
                    }

                    break;
                }
            case 12:
                {
                    // Total 12: only faces 6 and 6.
                    randomA = 5;
                    randomB = 5;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Activates one face object for each die. It reads the randomA and randomB fields, and
    /// OnEnable passes those same fields as the arguments. Indices 0 to 5 show a face; any other
    /// index shows nothing. Faces from earlier rolls are hidden in DestroyDice, not here.
    /// </summary>
    private void RollDice(int _randomA, int _randomB)
    {

        #region First Dice
        switch (randomA)
        {
            case 0:
                {
                    diceA[randomA].SetActive(true);
                    break;
                }
            case 1:
                {
                    diceA[randomA].SetActive(true);
                    break;
                }
            case 2:
                {
                    diceA[randomA].SetActive(true);
                    break;
                }
            case 3:
                {
                    diceA[randomA].SetActive(true);

                    break;
                }
            case 4:
                {
                    diceA[randomA].SetActive(true);
                    break;
                }
            case 5:
                {
                    diceA[randomA].SetActive(true);
                    break;
                }
            default:
                {
                    break;
                }

        }
        #endregion

        #region Second Dice
        switch (randomB)
        {
            case 0:
                {
                    diceB[randomB].SetActive(true);
                    break;
                }
            case 1:
                {
                    diceB[randomB].SetActive(true);
                    break;
                }
            case 2:
                {
                    diceB[randomB].SetActive(true);
                    break;
                }
            case 3:
                {
                    diceB[randomB].SetActive(true);
                    break;
                }
            case 4:
                {
                    diceB[randomB].SetActive(true);

                    break;
                }
            case 5:
                {
                    diceB[randomB].SetActive(true);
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
        // The dice stay on screen for this wait before anything is scored.
        yield return new WaitForSeconds(3f);

        PlayerManagement.Instance.DeactivateRolled();

        // Second roll of a pair, compared with the first roll stored in PlayerPrefs: stored 7 and
        // this total 9 gives isWin true; stored 7 and total 7 gives isDraw true with isWin false.
        if (count == 0)
        {
            PlayerManagement.Instance.ActivateScoreTween(diceResultNum);
            yield return new WaitForSeconds(1.2f);

            PlayerManagement.Instance.DisplayDiceResult(PlayerPrefs.GetInt("diceServerResult").ToString(), diceResultNum.ToString());

            if (diceResultNum > PlayerPrefs.GetInt("diceServerResult"))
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

            // Only the win flag is inverted; isDraw stays as computed.
            if (autoRoll)
            {
                isWin = !isWin;
            }

            yield return new WaitForSeconds(0.4f);

            PlayerManagement.Instance.ResultView(isWin, isDraw, betAmount);
        }
        else
        {
            // First roll of a pair: the total is saved and written to disk so the second roll, on
            // either side, can read it; after the tween the auto-roll timer starts.
            PlayerPrefs.SetInt("diceServerResult", diceResultNum);
            PlayerPrefs.Save();
            PlayerManagement.Instance.ActivateScoreTween(diceResultNum);
            yield return new WaitForSeconds(1.2f);

            PlayerManagement.Instance.DisplayDiceResult(diceResultNum.ToString(), null);

            PlayerManagement.Instance.StartAutoRollTimer();
        }

        // Hides the shown faces and then this object, which also stops this coroutine at its last
        // step; the next activation starts a new roll through OnEnable.
        dieOne.DeactivateChildren();
        dieTwo.DeactivateChildren();

        gameObject.SetActive(false);
    }
}
