/*
 * Drives the selection screen that leads into the Photon lobby scene. It shows the balance for the
 * active currency and lets the player move a target total, pick under or over 7 and step the bet,
 * writing each choice into GlobalVariables and updating the matching label. Payouts come from the
 * valueDoubles array on the NumbersServer found in Start, so Start must run before any dice or
 * under/over button is used. Long presses on the bet buttons share one timestamp field to jump to
 * a fixed maximum or minimum, and the remaining buttons only load scenes.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class SelectionP2P : MonoBehaviour
{
	/// <summary>
	/// Start makes only one of the two balance labels visible, chosen by
	/// GlobalVariables.isRealMoney.
	/// </summary>
	public UILabel lblRealBalance;
	public UILabel lblBalance;
	public UILabel lblPayout;
	public UILabel lblBetAmount;

	/// <summary>
	/// Start looks these up by scene object name; the under/over handlers swap their UIButton
	/// enabled state and background sprite so that only the unchosen side stays clickable.
	/// </summary>
	private GameObject overBtn;
	private GameObject overBtnBack;

	private GameObject underBtn;
	private GameObject underBtnBack;

	private NumbersServer numbers;

	/// <summary>
	/// Seconds a bet button must be held before its release counts as a long press; _lastPress
	/// holds the press time from Time.realtimeSinceStartup and is shared by both bet buttons.
	/// </summary>
	float _longClickDuration = 1.0f;
	float _lastPress = -1;

	void Awake() {
		// Setting this in Awake puts it in place before any Start in the scene runs.
		GlobalVariables.StageNum = 4;
	}

	// Use this for initialization
	void Start ()
	{
		// Entering this screen always turns auto-play off.
		GlobalVariables.isAuto = false;

		if (GlobalVariables.isRealMoney) {
			lblRealBalance.text = GlobalVariables.userRealBalance.ToString ();
			lblRealBalance.gameObject.SetActive (true);
		} else {
			lblBalance.text = GlobalVariables.userBalance.ToString ();
			lblBalance.gameObject.SetActive (true);
		}

		overBtn = GameObject.Find ("Button(OVER)");
		overBtnBack = GameObject.Find ("overBackground");

		underBtn = GameObject.Find ("Button(UNDER)");
		underBtnBack = GameObject.Find ("underBackground");

		// GetComponent is called directly on the Find result, so a scene without an object named
		// NumberFromServer throws here.
		numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// On Android the Escape key is the hardware back button, so it takes the same route as the
		// on-screen back button.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				BackButtonClicked ();
			}
		}
	}

	// Play button clicked
	public void PlayButtonClicked ()	
	{
		GlobalVariables.isAuto = false;
		SceneManager.LoadScene ("scPhotonLobbyMobile");
	}

	// Back button clicked
	public void BackButtonClicked ()
	{
		if (GlobalVariables.isMobile) {
			SceneManager.LoadScene ("scLobby");
		} else {
			SceneManager.LoadScene ("scWebLobby");
		}
	}

	public void LobbyButtonClicked ()
	{
		if (GlobalVariables.isMobile) {
			SceneManager.LoadScene ("scLobby");
		} else {
			SceneManager.LoadScene ("scWebLobby");
		}
	}

	// Set higher dice number
	public void DiceUpButton ()
	{
		// Steps the target total through 2, 4, 6, 7, 8, 10, 12: it moves in steps of two except
		// around 7, which is reached from 6 and left to 8 by single steps. Starting from 1, as set
		// by OverSevenButton, the walk is 3, 5, 7, 8.
		if (GlobalVariables.diceNumber_Doubles < 12) {
			if (GlobalVariables.diceNumber_Doubles == 6 || GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.diceNumber_Doubles += 1;
			} else {
				GlobalVariables.diceNumber_Doubles += 2;
			}

			// valueDoubles index 0 holds the payout for totals below 7, index 1 for totals above
			// 7, and index 2 for exactly 7.
			if (GlobalVariables.diceNumber_Doubles > 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [1];
				lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
			} else if (GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [2];
				lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
			} else {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [0];
				lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
			}
		}
	}

	// Set lower dice number
	public void DiceDownButton ()
	{
		// Mirrors DiceUpButton: 12, 10, 8, 7, 6, 4, 2. Values at or below 2, including the 0 and 1
		// set by the under/over buttons, are left as they are.
		if (GlobalVariables.diceNumber_Doubles > 2) {
			
			if (GlobalVariables.diceNumber_Doubles == 8 || GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.diceNumber_Doubles -= 1;
			} else {
				GlobalVariables.diceNumber_Doubles -= 2;
			}

			if (GlobalVariables.diceNumber_Doubles < 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [0];
				lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
			} else if (GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [2];
				lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
			} else {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [1];
				lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
			}
		}
	}

	// Under 7 Button click
	public void UnderSevenButton ()
	{
		// Disables the chosen button and darkens its background while re-enabling the other one,
		// so the two buttons act as a toggle pair.
		underBtn.GetComponent<UIButton> ().enabled = false;
		underBtnBack.GetComponent<UISprite> ().spriteName = "Dark";

		overBtn.GetComponent<UIButton> ().enabled = true;
		overBtnBack.GetComponent<UISprite> ().spriteName = "Button";

		GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [0];
		lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
		// diceNumber_Doubles also serves as the under/over marker: 0 here for under, 1 in
		// OverSevenButton for over.
		GlobalVariables.diceNumber_Doubles = 0;
	}

	// Over 7 Button click
	public void OverSevenButton ()
	{
		overBtn.GetComponent<UIButton> ().enabled = false;
		overBtnBack.GetComponent<UISprite> ().spriteName = "Dark";

		underBtn.GetComponent<UIButton> ().enabled = true;
		underBtnBack.GetComponent<UISprite> ().spriteName = "Button";

		GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [1];
		lblPayout.text = GlobalVariables.puyoutValue_Doubles.ToString ();
		GlobalVariables.diceNumber_Doubles = 1;
	}

	// Set more Bet amount
	public void BetUpButton ()
	{
		// The check happens before adding, so the amount keeps rising in steps of 50 for as long
		// as it is below Double_MAX_BETAMOUNT.
		if (GlobalVariables.betAmount_Doubles < GlobalVariables.Double_MAX_BETAMOUNT) {
			GlobalVariables.betAmount_Doubles += 50;
			lblBetAmount.text = GlobalVariables.betAmount_Doubles.ToString ();
		}
	}

	// Set less Bet amount
	public void BetDownButton ()
	{
		// At 50 the guard fails and nothing changes, so the amount never drops below 50.
		if (GlobalVariables.betAmount_Doubles > 50) {
			GlobalVariables.betAmount_Doubles -= 50;
			lblBetAmount.text = GlobalVariables.betAmount_Doubles.ToString ();
		}
	}

	// Max Bet amount
	public void BetMaxButton ()
	{
		// Uses a fixed 2000, not Double_MAX_BETAMOUNT.
		GlobalVariables.betAmount_Doubles = 2000;
		lblBetAmount.text = GlobalVariables.betAmount_Doubles.ToString ();
	}

	// Min Bet amount
	public void BetMinButton ()
	{
		GlobalVariables.betAmount_Doubles = 50;
		lblBetAmount.text = GlobalVariables.betAmount_Doubles.ToString ();
	}

	/// <summary>
	/// Pairs with ReleaseBetUpButton: the press stores the time and the release compares the
	/// elapsed time.
	/// </summary>
	public void PressBetMaxButton ()
	{
		Debug.Log ("press");
		// save button's current time stamp
		_lastPress = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// A release more than _longClickDuration after the last press jumps to the maximum; for
	/// example, a press at 3.0 s and a release at 4.5 s gives 1.5 &gt; 1.0.
	/// </summary>
	public void ReleaseBetUpButton ()
	{
		Debug.Log ("release");
		// compare release time of this click is within threshold duration.
		if (Time.realtimeSinceStartup - _lastPress > _longClickDuration) {
			DoLongPress_BetUpButton ();
		}
	}

	void DoLongPress_BetUpButton ()
	{
		Debug.Log ("DoLongPress");
		BetMaxButton ();
	}

	/// <summary>
	/// Uses the same timing scheme as the bet-up pair and writes the same _lastPress field.
	/// </summary>
	public void PressBetMinButton ()
	{
		Debug.Log ("press");
		// save button's current time stamp
		_lastPress = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// A hold longer than one second sets the bet to the minimum through BetMinButton.
	/// </summary>
	public void ReleaseBetDownButton ()
	{
		Debug.Log ("release");
		// compare release time of this click is within threshold duration.
		if (Time.realtimeSinceStartup - _lastPress > _longClickDuration) {
			DoLongPress_BetDownButton ();
		}
	}

	void DoLongPress_BetDownButton ()
	{
		Debug.Log ("DoLongPress");
		BetMinButton ();
	}

	/// <summary>
	/// These load scSelectionUnderOver and scSelectionDoubles respectively.
	/// </summary>
	public void ClickedLeftScene ()
	{
		SceneManager.LoadScene ("scSelectionUnderOver");
	}

	public void ClickedRightScene ()
	{
		SceneManager.LoadScene ("scSelectionDoubles");
	}
}
