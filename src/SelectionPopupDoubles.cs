/*
 * Handles the in-game controls for doubles play. Target total, under/over choice and bet are
 * written straight into GlobalVariables without touching any label, and Roll activates the dice
 * and player manager objects. Start restores the speed button sprite from the static
 * animationSpeed and continues auto-play: when auto is on and more than one play remains, it
 * starts a roll and lowers the count, unless the active balance is at or below zero. Holding Roll
 * for one second opens the auto-roll panel, where choosing a count switches auto on.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class SelectionPopupDoubles : MonoBehaviour
{
	/// <summary>
	/// Static, so the chosen speed (1, 2 or 3) survives scene loads; SpeedButtonClicked cycles it
	/// 1, 2, 3, 1.
	/// </summary>
	public static int animationSpeed = 1;

	private NumbersServer numbers;

	public GameObject playerManager;
	public GameObject diceObject;
	public GameObject panelAutoRoll;

	private GameObject speedBtn;
	private GameObject speedBtnBack;

	public GameObject btnStopAuto;
	public GameObject panelBlock;

	public GameObject panelBlockforPlay;

	/// <summary>
	/// Read by the bet long-press release handlers; PressRollButton also writes it.
	/// </summary>
	float _longClickDuration = 1.0f;
	float _lastPress = -1;

	// Use this for initialization
	void Start ()
	{

		Debug.Log ("GlobalVariables.autoplayNum" + GlobalVariables.autoplayNum);

		numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();

		speedBtn = GameObject.Find ("ButtonSpeed");
		speedBtnBack = GameObject.Find ("speedBackground");


		// set speed button image
		if (SceneManager.GetActiveScene ().name != "scNetworkGame") {
			// The sprite is only synced outside scNetworkGame; in that scene speedBtn and
			// speedBtnBack are still looked up but left unchanged.
			ChangeSpeedButtonSprite ();
		}



		// if auto is on, and autoplay num > 1, then strat auto game
		if (GlobalVariables.isAuto && GlobalVariables.autoplayNum > 1) {
			// A count of 1 does not start a roll, and the count drops only after a roll starts. So
			// with autoplayNum 10, successive Start calls roll at 10 down to 2, nine rolls in all.
			// A zero or negative balance ends auto-play instead.
			if (InsufficientFunds ()) {
				GlobalVariables.isAuto = false;
			} else {
				btnStopAuto.SetActive (true);
				RollButtonClicked ();
				GlobalVariables.autoplayNum--;
			}
		}
	}

	/// <summary>
	/// True when the balance of the active currency is zero or negative; the other currency's
	/// balance is ignored.
	/// </summary>
	private bool InsufficientFunds() {
		if ((GlobalVariables.isRealMoney && GlobalVariables.userRealBalance <= 0) || (!GlobalVariables.isRealMoney && GlobalVariables.userBalance <= 0)) {
			return true;
		}
		return false;
	}

	// Set higher dice number
	public void DiceUpButton ()
	{
		// Uses the same 2, 4, 6, 7, 8, 10, 12 walk and valueDoubles mapping as the selection
		// screen, with no payout label.
		if (GlobalVariables.diceNumber_Doubles < 12) {
			if (GlobalVariables.diceNumber_Doubles == 6 || GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.diceNumber_Doubles += 1;
			} else {
				GlobalVariables.diceNumber_Doubles += 2;
			}

			if (GlobalVariables.diceNumber_Doubles > 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [1];
			} else if (GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [2];
			} else {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [0];
			}
		}
	}

	// Set lower dice number
	public void DiceDownButton ()
	{
		if (GlobalVariables.diceNumber_Doubles > 2) {
			
			if (GlobalVariables.diceNumber_Doubles == 8 || GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.diceNumber_Doubles -= 1;
			} else {
				GlobalVariables.diceNumber_Doubles -= 2;
			}

			if (GlobalVariables.diceNumber_Doubles < 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [0];
			} else if (GlobalVariables.diceNumber_Doubles == 7) {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [2];
			} else {
				GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [1];
			}
		}
	}

	// Under 7 Button click
	public void UnderSevenButton ()
	{
		// In diceNumber_Doubles, 0 marks under 7; OverSevenButton uses 1 for over 7.
		GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [0];
		GlobalVariables.diceNumber_Doubles = 0;
	}

	// Over 7 Button click
	public void OverSevenButton ()
	{
		GlobalVariables.puyoutValue_Doubles = numbers.valueDoubles [1];
		GlobalVariables.diceNumber_Doubles = 1;
	}

	// Set more Bet amount
	public void BetUpButton ()
	{
		// Adds 50 only while the bet is below Double_MAX_BETAMOUNT; BetDownButton stops at 50.
		if (GlobalVariables.betAmount_Doubles < GlobalVariables.Double_MAX_BETAMOUNT) {
			GlobalVariables.betAmount_Doubles += 50;
		}
	}

	// Set less Bet amount
	public void BetDownButton ()
	{
		if (GlobalVariables.betAmount_Doubles > 50) {
			GlobalVariables.betAmount_Doubles -= 50;
		}
	}

	// Max Bet amount
	public void BetMaxButton ()
	{
		// Uses a fixed 2000 regardless of Double_MAX_BETAMOUNT.
		GlobalVariables.betAmount_Doubles = 2000;
	}

	// Min Bet amount
	public void BetMinButton ()
	{
		GlobalVariables.betAmount_Doubles = 50;
	}

	public void PressBetMaxButton ()
	{
		Debug.Log ("press");
		// save button's current time stamp
		_lastPress = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Counts as a long press only if more than one second has passed since _lastPress was last
	/// written.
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

	public void PressBetMinButton ()
	{
		Debug.Log ("press");
		// save button's current time stamp
		_lastPress = Time.realtimeSinceStartup;
	}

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

	public void RollButtonClicked ()
	{
		// Starts a roll purely by activating scene objects; no bet or balance is checked here.
		diceObject.SetActive (true);
		playerManager.SetActive (true);

		panelBlockforPlay.SetActive (true);

		if (GlobalVariables.isAuto) {
			btnStopAuto.SetActive (true);
		}
	}

	/// <summary>
	/// The coroutine is started by name so that ReleaseRollButton can stop it by the same name;
	/// releasing within one second means the auto-roll panel never opens.
	/// </summary>
	public void PressRollButton ()
	{
		Debug.Log ("press");
		_lastPress = Time.realtimeSinceStartup;
		StartCoroutine ("LongPress");
	}

	IEnumerator LongPress ()
	{
		// Continues only if the coroutine was not stopped during the one-second wait.
		yield return new WaitForSeconds (1);
		DoLongPress_RollButton ();
	}

	public void ReleaseRollButton ()
	{
		Debug.Log ("release");
		StopCoroutine ("LongPress");
	}

	void DoLongPress_RollButton ()
	{
		Debug.Log ("DoLongPress");
		AutoRollButton ();
	}

	private void AutoRollButton ()
	{
		Debug.Log ("Auto");

		panelAutoRoll.SetActive (true);
	}

	/// <summary>
	/// Each preset sets the count, closes the panel and turns auto on without starting a roll
	/// itself; AutoRollInfinite uses a count of 1000.
	/// </summary>
	public void AutoRoll10times ()
	{
		GlobalVariables.autoplayNum = 10;
		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = true;
	}

	public void AutoRoll20times ()
	{
		GlobalVariables.autoplayNum = 20;
		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = true;
	}

	public void AutoRoll50times ()
	{
		GlobalVariables.autoplayNum = 50;
		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = true;
	}

	public void AutoRollInfinite ()
	{
		GlobalVariables.autoplayNum = 1000;
		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = true;
	}

	public void AutoRollCancel ()
	{
		// Besides turning auto off, this also hides panelBlock.
		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = false;

		panelBlock.SetActive (false);
	}

	public void SpeedButtonClicked ()
	{
		// Cycles the speed 1, 2, 3 and back to 1, showing Turbo2, Turbo and Turbo1 for the new
		// value; any value other than 1 or 2 resets to 1.
		if (animationSpeed == 1) {
			animationSpeed ++;
			speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo2";
			speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo2";
		} else if (animationSpeed == 2) {
			animationSpeed ++;
			speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo";
			speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo";
		} else {
			animationSpeed = 1;
			speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo1";
			speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo1";
		}
	}

	/// <summary>
	/// Maps the current speed to the same sprites without changing it, so the button matches a
	/// speed kept from an earlier scene.
	/// </summary>
	private void ChangeSpeedButtonSprite() {
		if (animationSpeed == 1) {
			speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo1";
			speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo1";
		} else if (animationSpeed == 2) {
			speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo2";
			speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo2";
		} else {
			speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo";
			speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo";
		}
	}
}
