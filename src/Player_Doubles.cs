/*
 * Plays one round of the Doubles dice game. Start takes the next preset total from the shared
 * RandomNumber list, picks a random pair of faces that adds up to it, shows the matching die
 * models and starts ResultPanel. ResultPanel waits for the dice animations and lets
 * DiceValues_Doubles compute the payout. It then decides win or loss from the pair and the
 * selected bet. Each outcome bumps a PlayerPrefs counter, and most outcomes reload the scene for
 * the next round.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Player_Doubles : MonoBehaviour {

	private int diceNum;
	private int randomA, randomB;
	private int sum;

	public GameObject winPanel;

	public UILabel winlblDice;
	public UILabel winMoney;

	DiceValues_Doubles values;

	public GameObject[] diceA = new GameObject[6];
	public GameObject[] diceB = new GameObject[6];

	public Animation diceAnim_first;
	public Animation diceAnim_second;

	private int diceResultNum;
	private int rnd;
	/// <summary>
	/// Static, so the position in the preset list survives scene reloads; it wraps back to 0 after
	/// entry 999.
	/// </summary>
	private static int randomIndex = 0;

    void Start () {
		values = GameObject.Find ("DiceInfo").GetComponent<DiceValues_Doubles> ();
		diceNum = GlobalVariables.diceNumber_Doubles;

		diceResultNum = GameObject.Find("Random").GetComponent<RandomNumber>().listRandomDoubles[randomIndex];
		randomIndex++;
		if (randomIndex == 1000)
        {
			randomIndex = 0;
        }

		// randomA and randomB are zero-based face indexes, so the total equals randomA + randomB +
		// 2. For example, a total of 8 with rnd 2 gives indexes 3 and 3, which are faces four and
		// four. Random.Range's int upper bound is exclusive, so every listed pair can be drawn. A
		// total outside 2 to 12 matches no case and leaves both indexes at 0.
		switch (diceResultNum) {
		case 2:
			randomA = 0;
			randomB = 0;
			break;

		case 3:
			rnd = Random.Range (0, 2);
			if (rnd == 0) {
				randomA = 0;
				randomB = 1;
			} else {
				randomA = 1;
				randomB = 0;
			}
			break;

		case 4:
			rnd = Random.Range (0, 3);
			if (rnd == 0) {
				randomA = 0;
				randomB = 2;
			} else if (rnd == 1) {
				randomA = 2;
				randomB = 0;
			} else {
				randomA = 1;
				randomB = 1;
			}
			break;

		case 5:
			rnd = Random.Range (0, 4);
			if (rnd == 0) {
				randomA = 0;
				randomB = 3;
			} else if (rnd == 1) {
				randomA = 1;
				randomB = 2;
			} else if (rnd == 2) {
				randomA = 2;
				randomB = 1;
			} else {
				randomA = 3;
				randomB = 0;
			}
			break;

		case 6:
			rnd = Random.Range (0, 5);
			if (rnd == 0) {
				randomA = 0;
				randomB = 4;
			} else if (rnd == 1) {
				randomA = 1;
				randomB = 3;
			} else if (rnd == 2) {
				randomA = 2;
				randomB = 2;
			} else if (rnd == 3) {
				randomA = 3;
				randomB = 1;
			} else {
				randomA = 4;
				randomB = 0;
			}
			break;

		case 7:
			rnd = Random.Range (0, 6);
			if (rnd == 0) {
				randomA = 0;
				randomB = 5;
			} else if (rnd == 1) {
				randomA = 1;
				randomB = 4;
			} else if (rnd == 2) {
				randomA = 2;
				randomB = 3;
			} else if (rnd == 3) {
				randomA = 3;
				randomB = 2;
			} else if (rnd == 4) {
				randomA = 4;
				randomB = 1;
			} else {
				randomA = 5;
				randomB = 0;
			}
			break;

		case 8:
			rnd = Random.Range (0, 5);
			if (rnd == 0) {
				randomA = 1;
				randomB = 5;
			} else if (rnd == 1) {
				randomA = 2;
				randomB = 4;
			} else if (rnd == 2) {
				randomA = 3;
				randomB = 3;
			} else if (rnd == 3) {
				randomA = 4;
				randomB = 2;
			} else {
				randomA = 5;
				randomB = 1;
			}
			break;

		case 9:
			rnd = Random.Range (0, 4);
			if (rnd == 0) {
				randomA = 2;
				randomB = 5;
			} else if (rnd == 1) {
				randomA = 3;
				randomB = 4;
			} else if (rnd == 2) {
				randomA = 4;
				randomB = 3;
			} else {
				randomA = 5;
				randomB = 2;
			}
			break;

		case 10:
			rnd = Random.Range (0, 3);
			if (rnd == 0) {
				randomA = 3;
				randomB = 5;
			} else if (rnd == 1) {
				randomA = 4;
				randomB = 4;
			} else {
				randomA = 5;
				randomB = 3;
			}
			break;

		case 11:
			rnd = Random.Range (0, 2);
			if (rnd == 0) {
				randomA = 4;
				randomB = 5;
			} else {
				randomA = 5;
				randomB = 4;
			}
			break;

		case 12:
			randomA = 5;
			randomB = 5;
			break;
		}

		// The shown number is the preset total, not recomputed from the faces.
		sum = diceResultNum;
		winlblDice.text = sum.ToString ();

		// Both die animations take their speed from the selection popup's static setting.
		diceAnim_first ["CINEMA_4D_Main"].speed = SelectionPopupDoubles.animationSpeed;
		diceAnim_second ["CINEMA_4D_Main"].speed = SelectionPopupDoubles.animationSpeed;

		// Every case does the same thing, activating die model randomA in diceA; the diceB switch
		// below works the same way.
		switch (randomA) {
		case 0:
			diceA[randomA].SetActive (true);
			break;

		case 1:
			diceA[randomA].SetActive (true);
			break;

		case 2:
			diceA[randomA].SetActive (true);
			break;

		case 3:
			diceA[randomA].SetActive (true);
			break;

		case 4:
			diceA[randomA].SetActive (true);
			break;

		case 5:
			diceA[randomA].SetActive (true);
			break;
		}

		switch (randomB) {
		case 0:
			diceB[randomB].SetActive (true);
			break;

		case 1:
			diceB[randomB].SetActive (true);
			break;

		case 2:
			diceB[randomB].SetActive (true);
			break;

		case 3:
			diceB[randomB].SetActive (true);
			break;

		case 4:
			diceB[randomB].SetActive (true);
			break;

		case 5:
			diceB[randomB].SetActive (true);
			break;
		}

		StartCoroutine ("ResultPanel");
	
	}

	IEnumerator ResultPanel() {
		// The loop exits as soon as either animation stops playing, not when both have.
		while(diceAnim_first.isPlaying && diceAnim_second.isPlaying) {
			yield return null;
		}

		values.CalculateValue (sum, randomA, randomB);
		// diceNum is read again after CalculateValue rather than reusing the value taken in Start.
		diceNum = GlobalVariables.diceNumber_Doubles;

		// A win needs a double. With diceNum 0 the total must be under 7, so faces three and three
		// (total 6) win. With any other diceNum it must be over 7, so faces four and four (total
		// 8) win. Every non-double and every 7 loses.
		if (diceNum == 0) {
				if (randomA == randomB && sum <7){
						Win ();
				} else if (sum == 7) {
					Lose ();
				} else {
					Lose ();
				}
		} else {
				if (randomA == randomB && sum > 7){
						Win ();
				} else if (sum == 7) {
					Lose();
				} else {
					Lose ();
				}
		}


	}

	void Win() {
		IncrementWinCount ();

		// In auto mode a win reloads the scene at once; otherwise the win panel shows the payout
		// from values.result().
		if (GlobalVariables.isAuto) {
			if (!GlobalVariables.isMobile) {
				SceneManager.LoadScene ("scDoubles");
			} else if (GlobalVariables.isMobile) {
				SceneManager.LoadScene ("scDoublesMobile");
			}
		} else {
			winPanel.SetActive (true);
			winMoney.text =values.result().ToString();
		}
	}

	/// <summary>
	/// A loss reloads the desktop or mobile scene whether or not auto mode is on.
	/// </summary>
	void Lose() {
		IncrementLoseCount ();
		if (GlobalVariables.isAuto) {
			if (!GlobalVariables.isMobile) {
				SceneManager.LoadScene ("scDoubles");
			} else if (GlobalVariables.isMobile) {
				SceneManager.LoadScene ("scDoublesMobile");
			}
		} else {
			if (!GlobalVariables.isMobile) {
				SceneManager.LoadScene ("scDoubles");
			} else if (GlobalVariables.isMobile) {
				SceneManager.LoadScene ("scDoublesMobile");
			}
		}
	}

	void IncrementWinCount() {
		// Counts persist in PlayerPrefs under a per-game key, starting from 0 when the key is
		// absent.
		int winCount = PlayerPrefs.GetInt ("WinCountDoubles", 0);
		winCount += 1;

		PlayerPrefs.SetInt ("WinCountDoubles", winCount);
	}

	void IncrementLoseCount() {
		int loseCount = PlayerPrefs.GetInt ("LoseCountDoubles", 0);
		loseCount += 1;

		PlayerPrefs.SetInt ("LoseCountDoubles", loseCount);
	}
}
