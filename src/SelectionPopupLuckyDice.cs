/*
 * Handles the lucky-dice controls. The target total moves one at a time from 2 to 12, and its
 * payout is read from the NumbersServer valueLucky array, with both stored in GlobalVariables.
 * Start syncs the speed sprite with the static animationSpeed and continues auto-play while more
 * than one play remains and the active balance is positive. Holding Roll for a second hides
 * objPivot and opens the auto-roll panel; choosing a count or cancelling shows objPivot again, and
 * a roll disables objPivot's BoxCollider.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class SelectionPopupLuckyDice : MonoBehaviour
{
	/// <summary>
	/// Static, so the speed persists across scene loads; it is a separate value from the other
	/// popups' speeds.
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
	public GameObject objPivot;

	// Use this for initialization
	void Start ()
	{

		Debug.Log ("GlobalVariables.autoplayNum" + GlobalVariables.autoplayNum);

		speedBtn = GameObject.Find ("ButtonSpeed");
		speedBtnBack = GameObject.Find ("speedBackground");

		numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();

		// set speed button image
		ChangeSpeedButtonSprite ();

		// if auto is on, and autoplay num > 1, then strat auto game
		if (GlobalVariables.isAuto && GlobalVariables.autoplayNum > 1) {
			// A count of 1 does not roll; each started roll lowers the count by one.
			if (InsufficientFunds ()) {
				GlobalVariables.isAuto = false;
			} else {
				btnStopAuto.SetActive (true);
				RollButtonClicked ();
				GlobalVariables.autoplayNum--;
			}
		}
	}


	private bool InsufficientFunds() {
		if ((GlobalVariables.isRealMoney && GlobalVariables.userRealBalance <= 0) || (!GlobalVariables.isRealMoney && GlobalVariables.userBalance <= 0)) {
			return true;
		}
		return false;
	}

	// Set higher dice number
	public void DiceUpButton ()
	{
		// The payout index is diceNumber - 2, so totals 2 to 12 map to indices 0 to 10; for
		// example, moving from 6 to 7 reads valueLucky[5].
		if (GlobalVariables.diceNumber < 12) {
			GlobalVariables.diceNumber++;
			GlobalVariables.payoutValue = numbers.valueLucky [GlobalVariables.diceNumber - 2];
		}
	}

	// Set lower dice number
	public void DiceDownButton ()
	{
		// At the lower bound of 2 the guard fails, which keeps the index at 0 or above.
		if (GlobalVariables.diceNumber > 2) {
			GlobalVariables.diceNumber--;
			GlobalVariables.payoutValue = numbers.valueLucky [GlobalVariables.diceNumber - 2];
		}
	}

	public void RollButtonClicked ()
	{
		diceObject.SetActive (true);
		playerManager.SetActive (true);

		panelBlockforPlay.SetActive (true);
		// Turns off objPivot's collider for the roll.
		objPivot.GetComponent<BoxCollider> ().enabled = false;

		if (GlobalVariables.isAuto) {
			btnStopAuto.SetActive (true);
		}
	}

	public void PressRollButton ()
	{
		Debug.Log ("press");
		// Started by name so that ReleaseRollButton can stop it by name before the one-second hold
		// completes.
		StartCoroutine ("LongPress");
	}

	IEnumerator LongPress ()
	{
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

		// objPivot stays hidden while the auto panel is open, and AutoRollConfirm or
		// AutoRollCancel shows it again.
		objPivot.SetActive (false);
		panelAutoRoll.SetActive (true);

	}

	public void AutoRoll10times ()
	{
		GlobalVariables.autoplayNum = 10;
		AutoRollConfirm ();
	}

	public void AutoRoll20times ()
	{
		GlobalVariables.autoplayNum = 20;
		AutoRollConfirm ();
	}

	public void AutoRoll50times ()
	{
		GlobalVariables.autoplayNum = 50;
		AutoRollConfirm ();
	}

	public void AutoRollInfinite ()
	{
		GlobalVariables.autoplayNum = 1000;
		AutoRollConfirm ();
	}

	/// <summary>
	/// Shared tail of the four presets; unlike the doubles popup, it also shows the stop-auto
	/// button straight away.
	/// </summary>
	private void AutoRollConfirm ()
	{
		objPivot.SetActive (true);

		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = true;

		btnStopAuto.SetActive (true);
	}

	public void AutoRollCancel ()
	{
		// Reaches objPivot through the SelectionPopupLuckyDice on the object named ButtonManager
		// rather than through this instance's own field.
		GameObject.Find ("ButtonManager").GetComponent<SelectionPopupLuckyDice> ().objPivot.SetActive (true);
		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = false;

		panelBlock.SetActive (false);
	}

	/// <summary>
	/// Cycles the speed 1, 2, 3 and back to 1, with a matching sprite for each value.
	/// </summary>
	public void SpeedButtonClicked ()
	{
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
