/*
 * Applies the lucky-dice control flow to a three-dice total. The target moves one at a time from 3
 * to 18, and its payout is read from valueTrio, with both kept in GlobalVariables.diceNumber_Trio
 * and payoutValue_Trio. Start reads the static animationSpeed into the speed button and, when
 * auto-play is on with more than one play left and a positive balance, starts the next roll and
 * lowers the count. A one-second hold on Roll opens the auto panel, with objPivot hidden until a
 * choice is made.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;

public class SelectionPopupTrio : MonoBehaviour
{
	/// <summary>
	/// Static, so the chosen speed survives scene loads for this popup.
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
		speedBtn = GameObject.Find ("ButtonSpeed");
		speedBtnBack = GameObject.Find ("speedBackground");

		numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();

		// set speed button image
		ChangeSpeedButtonSprite ();

		// if auto is on, and autoplay num > 1, then strat auto game
		if (GlobalVariables.isAuto && GlobalVariables.autoplayNum > 1) {
			// A count of 1 does not start a roll; the count drops by one for each roll started.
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
		// The index is diceNumber_Trio - 3, so totals 3 to 18 map to 0 to 15; for example, 10
		// reads valueTrio[7].
		if (GlobalVariables.diceNumber_Trio < 18) {
			GlobalVariables.diceNumber_Trio++;
			GlobalVariables.payoutValue_Trio = numbers.valueTrio [GlobalVariables.diceNumber_Trio - 3];
		}
	}

	// Set lower dice number
	public void DiceDownButton ()
	{
		// Stops at 3, the smallest three-dice total, so the index never goes negative.
		if (GlobalVariables.diceNumber_Trio > 3) {
			GlobalVariables.diceNumber_Trio--;
			GlobalVariables.payoutValue_Trio = numbers.valueTrio [GlobalVariables.diceNumber_Trio - 3];
		}
	}

	public void RollButtonClicked ()
	{
		diceObject.SetActive (true);
		playerManager.SetActive (true);

		panelBlockforPlay.SetActive (true);
		// objPivot's BoxCollider is disabled for the roll.
		objPivot.GetComponent<BoxCollider> ().enabled = false;

		if (GlobalVariables.isAuto) {
			btnStopAuto.SetActive (true);
		}
	}

	public void PressRollButton ()
	{
		Debug.Log ("press");
		StartCoroutine ("LongPress");
	}

	/// <summary>
	/// Started and stopped by name, so it reaches DoLongPress_RollButton only after a full
	/// one-second hold.
	/// </summary>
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

		// Hides objPivot while the auto panel is open.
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
	/// Restores the objPivot hidden by AutoRollButton, closes the panel and shows the stop button.
	/// </summary>
	private void AutoRollConfirm ()
	{
		objPivot.SetActive (true);

		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = true;

		btnStopAuto.SetActive (true);
	}

	/// <summary>
	/// Also shows objPivot again, here through this instance's own field.
	/// </summary>
	public void AutoRollCancel ()
	{
		objPivot.SetActive (true);

		panelAutoRoll.SetActive (false);
		GlobalVariables.isAuto = false;

		panelBlock.SetActive (false);
	}

	public void SpeedButtonClicked ()
	{
		// Cycles the speed 1, 2, 3 and back to 1; any value other than 1 or 2 resets to 1.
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
	/// Only updates the sprites so they match the stored speed; the speed itself is unchanged.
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
