/*
 * Performs one self-contained roll when the object starts. A total from 2 to 12 is drawn,
 * SetDiceValues splits it into two zero-based face indices, RollDice shows the matching face on
 * each die, and the object destroys itself three seconds later. Unlike the host and client dice,
 * it touches no PlayerNetwork or PlayerPrefs state and keeps no score.
 */
using UnityEngine;
using System.Collections;

public class DiceMovementNetwork : MonoBehaviour
{

    // Dice with dots
    [SerializeField]
    private GameObject[] diceA = new GameObject[6];        // Array to hold prefabs

    // Dice with dots
    [SerializeField]
    private GameObject[] diceB = new GameObject[6];        // Array to hold prefabs

    /// <summary>
    /// Face index of the first die, 0 to 5, written by SetDiceValues and read by RollDice; randomA
    /// + randomB + 2 equals the total.
    /// </summary>
    private int randomA;

    private int randomB;

    /// <summary>
    /// Total drawn once in Start; this object never rolls again.
    /// </summary>
    private int diceResultNum;

    void Start()
    {

        // Range with int arguments excludes the upper bound, so totals run from 2 to 12 and each
        // of the eleven is equally likely; a 2 comes up as often as a 7, unlike summing two rolled
        // dice.
        diceResultNum = UnityEngine.Random.Range(2, 13);

        // Order matters: RollDice reads the fields this call sets.
        SetDiceValues(diceResultNum);

        RollDice(randomA, randomB);

        StartCoroutine( DestroyDice() );

    }

    /// <summary>
    /// Splits the total into two face indices so that indices + 2 equals it, picking evenly among
    /// the valid pairs. The switch reads the field, which Start set to the same value as the
    /// argument. Because Start only draws 2 to 12, default is never reached from here; if it were,
    /// both indices would keep their initial 0.
    /// </summary>
    private void SetDiceValues(int _diceResultNum)
    {
        switch (diceResultNum)
        {
            // Total 2: both dice show face 1.
            case 2:
                {
                    randomA = 0;
                    randomB = 0;
                    break;
                }
            case 3:
                {
                    // Total 3: temp is 0 or 1, giving faces 1+2 or 2+1.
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
                    // Total 4: temp 0 gives faces 1+3, temp 1 gives 3+1, temp 2 gives 2+2.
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
                    // Total 5: four pairs; temp 3 gives indices 3 and 0, faces 4 and 1.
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
                    // Total 6: five pairs; temp 0 gives indices 0 and 4, faces 1 and 5.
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
                    // Total 7: the only total where every face of the first die can be used, so
                    // six pairs, one per temp value 0 to 5.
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
                    // Total 8: five pairs starting at index 1, since face 1 would need a partner
                    // face 7; temp 4 gives faces 6 and 2.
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
                    // Total 9: four pairs; temp 2 gives indices 4 and 3, faces 5 and 4.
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
                    // Total 10: faces 4+6, 5+5 or 6+4.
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
                    // Total 12: both dice show face 6.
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
    /// Activates one face object per die from the randomA and randomB fields; Start passes the same
    /// fields as arguments. Only indices 0 to 5 show a face, and since the object shows a single
    /// roll, no earlier faces need hiding.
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
        // Keeps the rolled faces visible for three seconds.
        yield return new WaitForSeconds(3f);
        
        // Destroys the whole object, faces included; no total is stored or reported anywhere.
        Destroy(gameObject);
    }
}
