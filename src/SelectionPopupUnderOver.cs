/*
 * Drives the in-game controls for the under/over mode: the choice of over, under or seven, bet
 * steps, a speed toggle, and the roll and autoplay buttons. Start finds the buttons by scene name
 * and restores the choice kept in GlobalVariables. When autoplay is on, rolls remain and the
 * balance is above zero, Start also begins the next roll itself. Every choice is written straight
 * into GlobalVariables, the state this class shares with the selection screens, and all long-press
 * handlers use one press timestamp field.
 */
using UnityEngine;
using System.Collections;

public class SelectionPopupUnderOver : MonoBehaviour {
    private GameObject overBtn;
    private GameObject overBtnBack;
    private GameObject underBtn;
    private GameObject underBtnBack;
    private GameObject sevenBtn;
    private GameObject sevenBtnBack;
    /// <summary>
    /// Current choice: 0 for over, 1 for under, 2 for seven. Each click handler copies it into
    /// GlobalVariables.diceNumber_UnderOver.
    /// </summary>
    public int selection;
    private NumbersServer numbers;

    public GameObject playerManager;
    public GameObject diceObject;

    public GameObject panelAutoRoll;
    /// <summary>
    /// Static, so the chosen speed (1, 2 or 3) outlives this component and is reapplied to the
    /// speed button in Start.
    /// </summary>
    public static int animationSpeed = 1;
    private GameObject speedBtn;
    private GameObject speedBtnBack;
    public GameObject btnStopAuto;

    public GameObject panelBlock;
    public GameObject panelBlockforPlay;

    // Use this for initialization
    void Start () {
        // GameObject.Find returns only active objects, so these buttons must be active when the
        // scene starts, or the later GetComponent calls fail on null.
        overBtn = GameObject.Find ("ButtonOver");
        overBtnBack = GameObject.Find ("overBackground");
        underBtn = GameObject.Find ("ButtonUnder");
        underBtnBack = GameObject.Find ("underBackground");
        sevenBtn = GameObject.Find ("ButtonSeven");
        sevenBtnBack = GameObject.Find ("sevenBackground");
        speedBtn = GameObject.Find ("ButtonSpeed");
        speedBtnBack = GameObject.Find ("speedBackground");

        numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();

        // Restores the saved choice: 0 selects over, 1 selects under, and any other value falls
        // through to seven. The tween also plays so the restored button looks as it would after a
        // real click.
        if(GlobalVariables.diceNumber_UnderOver == 0){
            OverButtonClicked ();
            TweenOverButton ();
        }else if(GlobalVariables.diceNumber_UnderOver == 1){
            UnderButtonClicked ();
            TweenUnderButton ();
        }else{
            SevenButtonClicked ();
            TweenSevenButton ();
        }
        ChangeSpeedButtonSprite ();

        // if it ran out of money, stop autoplay
        if (GlobalVariables.isAuto && GlobalVariables.autoplayNum > 1) {
            if(InsufficientFunds())
                GlobalVariables.isAuto = false;
            else {
                btnStopAuto.SetActive(true);
                RollButtonClicked(); // start autoplay
                GlobalVariables.autoplayNum--;
            }
        }

    }

    /// <summary>
    /// Looks only at the balance of the active currency and returns true when it is zero or
    /// negative. It does not compare the balance with the bet, so a balance of 10 with a bet of 50
    /// returns false.
    /// </summary>
    private bool InsufficientFunds() {
        if (
            (GlobalVariables.isRealMoney && GlobalVariables.userRealBalance <= 0)
            || (!GlobalVariables.isRealMoney && GlobalVariables.userBalance <= 0)
            )
            return true;

        return false;
    }

    /// <summary>
    /// Disables the chosen button so it cannot be clicked again while selected, and re-enables the
    /// other two with their normal sprites. Over reads its payout from slot 0 of the server values.
    /// </summary>
    public void OverButtonClicked(){
        overBtn.GetComponent<UIButton> ().enabled = false;
        overBtnBack.GetComponent<UISprite> ().spriteName = "click_over";
        underBtn.GetComponent<UIButton> ().enabled = true;
        underBtnBack.GetComponent<UISprite> ().spriteName = "Fill_under";
        sevenBtn.GetComponent<UIButton> ().enabled = true;
        sevenBtnBack.GetComponent<UISprite> ().spriteName = "fill_7";
        selection = 0;
        GlobalVariables.diceNumber_UnderOver = selection;
        GlobalVariables.payoutValue_UnderOver = numbers.valueUnderOver[0];
    }

    /// <summary>
    /// Same pattern as over; under also reads its payout from slot 0.
    /// </summary>
    public void UnderButtonClicked(){
        underBtn.GetComponent<UIButton> ().enabled = false;
        underBtnBack.GetComponent<UISprite> ().spriteName = "click_under";
        overBtn.GetComponent<UIButton> ().enabled = true;
        overBtnBack.GetComponent<UISprite> ().spriteName = "Fill_over";
        sevenBtn.GetComponent<UIButton> ().enabled = true;
        sevenBtnBack.GetComponent<UISprite> ().spriteName = "fill_7";
        selection = 1;
        GlobalVariables.diceNumber_UnderOver = selection;
        GlobalVariables.payoutValue_UnderOver = numbers.valueUnderOver[0];
    }

    /// <summary>
    /// Seven is the only choice that reads slot 1 of the server values.
    /// </summary>
    public void SevenButtonClicked(){
        sevenBtn.GetComponent<UIButton> ().enabled = false;
        sevenBtnBack.GetComponent<UISprite> ().spriteName = "click_7";
        overBtn.GetComponent<UIButton> ().enabled = true;
        overBtnBack.GetComponent<UISprite> ().spriteName = "Fill_over";
        underBtn.GetComponent<UIButton> ().enabled = true;
        underBtnBack.GetComponent<UISprite> ().spriteName = "Fill_under";
        selection = 2;
        GlobalVariables.diceNumber_UnderOver = selection;
        GlobalVariables.payoutValue_UnderOver = numbers.valueUnderOver[1];
    }

    /// <summary>
    /// Plays each UIPlayTween on the button forward; Start uses this so the restored choice gets
    /// its pressed animation.
    /// </summary>
    void TweenOverButton(){
        UIPlayTween[] tweens = overBtn.GetComponents<UIPlayTween> ();
        foreach(UIPlayTween t in tweens){
            t.Play (true);
        }
    }

    void TweenUnderButton(){
        UIPlayTween[] tweens = underBtn.GetComponents<UIPlayTween> ();
        foreach(UIPlayTween t in tweens){
            t.Play (true);
        }
    }

    void TweenSevenButton(){
        UIPlayTween[] tweens = sevenBtn.GetComponents<UIPlayTween> ();
        foreach(UIPlayTween t in tweens){
            t.Play (true);
        }
    }

    public void BetUpButton(){
        // Steps by 50 while below the cap, and the check comes before the add. With a cap of 5000,
        // a bet of 4950 rises to 5000 and then stays there.
        if(GlobalVariables.betAmount_UnderOver < GlobalVariables.UnderOver_MAX_BETAMOUNT){
            GlobalVariables.betAmount_UnderOver += 50;
        }
    }

    public void BetDownButton(){
        // Never goes below 50: at 100 it drops to 50, and at 50 nothing changes.
        if(GlobalVariables.betAmount_UnderOver > 50){
            GlobalVariables.betAmount_UnderOver -= 50;
        }
    }
    public void BetMaxButton(){
        GlobalVariables.betAmount_UnderOver = 5000;
    }
    public void BetMinButton(){
        GlobalVariables.betAmount_UnderOver = 50;
    }
    
    /// <summary>
    /// Hold time in seconds that counts as a long press. _lastPress is shared by both bet buttons
    /// and the roll button.
    /// </summary>
    private float _longClickDuration = 1.0F;
    private float _lastPress = -1;
    public void PressBetUpButton() {
        Debug.Log ("press");
        _lastPress = Time.realtimeSinceStartup;
    }
    
    public void ReleaseBetUpButton() {
        Debug.Log ("release");
        // A release more than one second after the press jumps the bet to the maximum. For
        // example, a press at 12.0 and a release at 13.5 gives 1.5, which is greater than 1.0.
        if((Time.realtimeSinceStartup - _lastPress) > _longClickDuration) {
            DoLongPress_BetUpButton();
        }
    }
    
    private void DoLongPress_BetUpButton(){
        Debug.Log ("DoLongPress");
        BetMaxButton ();
    }
    
    public void PressBetDownButton() {
        Debug.Log ("press");
        _lastPress = Time.realtimeSinceStartup;
    }
    
    public void ReleaseBetDownButton() {
        Debug.Log ("release");
        // A long hold on bet down jumps straight to the minimum of 50.
        if((Time.realtimeSinceStartup - _lastPress) > _longClickDuration) {
            DoLongPress_BetDownButton();
        }
    }
    
    private void DoLongPress_BetDownButton(){
        Debug.Log ("DoLongPress");
        BetMinButton ();
    }
    
    /// <summary>
    /// Begins a roll only by activating the dice, player manager and play block panel objects; in
    /// autoplay the stop button is shown as well.
    /// </summary>
    public void RollButtonClicked(){
        diceObject.SetActive (true);
        playerManager.SetActive (true);
        panelBlockforPlay.SetActive (true);

        if(GlobalVariables.isAuto){
            btnStopAuto.SetActive(true);
        }
    }


    public void PressRollButton(){
        Debug.Log ("press");
        _lastPress = Time.realtimeSinceStartup;
        // The coroutine is started by name so ReleaseRollButton can stop it by the same name.
        // Releasing within one second cancels it before the auto-roll panel opens.
        StartCoroutine ("LongPress");
    }

    IEnumerator LongPress(){
        yield return new WaitForSeconds (1.0f);
        DoLongPress_RollButton ();
    }

    public void ReleaseRollButton(){
        Debug.Log ("release");
        StopCoroutine ("LongPress");
    }

    private void DoLongPress_RollButton(){
        Debug.Log ("DoLongPress");
        AutoRollButton ();
    }

    /// <summary>
    /// Only shows the panel; the count is chosen by one of the AutoRoll methods below.
    /// </summary>
    private void AutoRollButton() {
        Debug.Log ("Auto");
        panelAutoRoll.SetActive (true);
    }
    /// <summary>
    /// Each AutoRoll option sets the count, hides the panel, turns autoplay on and shows the stop
    /// button, but none of them rolls. Rolling comes from RollButtonClicked, or from Start once the
    /// count is set.
    /// </summary>
    public void AutoRoll10times() {
        GlobalVariables.autoplayNum = 10;
        panelAutoRoll.SetActive (false);
        GlobalVariables.isAuto = true;
        btnStopAuto.SetActive(true);
    }
    public void AutoRoll20times() {
        GlobalVariables.autoplayNum = 20;
        panelAutoRoll.SetActive (false);
        GlobalVariables.isAuto = true;
        btnStopAuto.SetActive(true);
    }
    public void AutoRoll50times() {
        GlobalVariables.autoplayNum = 50;
        panelAutoRoll.SetActive (false);
        GlobalVariables.isAuto = true;
        btnStopAuto.SetActive(true);
    }
    public void AutoRollInfinite() {
        // The infinite option is a count of 1000, which Start uses up like any other count.
        GlobalVariables.autoplayNum = 1000;
        panelAutoRoll.SetActive (false);
        GlobalVariables.isAuto = true;
        btnStopAuto.SetActive(true);
    }
    /// <summary>
    /// Leaves autoplayNum unchanged and clears only isAuto, which is enough to stop Start from
    /// continuing autoplay.
    /// </summary>
    public void AutoRollCancel() {
        panelAutoRoll.SetActive (false);
        GlobalVariables.isAuto = false;
        panelBlock.SetActive(false);
    }
    public void SpeedButtonClicked() {
        // Cycles 1 to 2 to 3 and back to 1, setting both the button's normal sprite and the
        // background sprite for each step.
        if(animationSpeed == 1) {
            animationSpeed = animationSpeed + 1;
            speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo2";
            speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo2";
        }
        else if(animationSpeed == 2) {
            animationSpeed = animationSpeed + 1;
            speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo";
            speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo";
        }
        else {
            animationSpeed = 1;
            speedBtn.GetComponent<UIButton>().normalSprite = "Turbo1";
            speedBtnBack.GetComponent<UISprite>().spriteName = "Turbo1";
        }
    }

    /// <summary>
    /// Sets the sprites for the current speed without changing it, so a speed chosen earlier shows
    /// correctly when the scene starts.
    /// </summary>
    private void ChangeSpeedButtonSprite () {
        if (animationSpeed == 1) {
            speedBtn.GetComponent<UIButton> ().normalSprite = "Turbo1";
            speedBtnBack.GetComponent<UISprite> ().spriteName = "Turbo1";
        }
        else if (animationSpeed == 2) {
            speedBtn.GetComponent<UIButton>().normalSprite = "Turbo2";
            speedBtnBack.GetComponent<UISprite>().spriteName = "Turbo2";
        }
        else {
            speedBtn.GetComponent<UIButton>().normalSprite = "Turbo";
            speedBtnBack.GetComponent<UISprite>().spriteName = "Turbo";
        }
    }
}
