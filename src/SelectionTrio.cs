/*
 * Runs the setup screen for the trio mode, where the player picks a dice total from 3 to 18 and a
 * bet before playing. Start shows the balance of the active currency, along with the stored total,
 * payout and bet. Each button updates GlobalVariables and its label together, reading payouts from
 * the NumbersServer in the scene. Play and AutoPlay differ only in the isAuto flag and the scene
 * they load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectionTrio : MonoBehaviour {

    //Label for real and play money balance
    public UILabel lblRealBalance;
    public UILabel lblBalance;

    public UILabel lblDiceNumber;
    public UILabel lblPayout;
    public UILabel lblBetAmount;

    private NumbersServer numbers;

    void Awake(){
        // Stage number 2 is set in Awake, so it is in place before any Start runs.
        GlobalVariables.StageNum = 2;
    }

    // Use this for initialization
    void Start () {
        if(GlobalVariables.isRealMoney){
            lblRealBalance.text = GlobalVariables.userRealBalance.ToString();
            lblRealBalance.gameObject.SetActive(true);
        }else{
            lblBalance.text = GlobalVariables.userBalance.ToString();
            lblBalance.gameObject.SetActive(true);
        }

        // The payout label shows the stored value, not one re-read from the server values.
        lblDiceNumber.text = GlobalVariables.diceNumber_Trio.ToString();
        lblPayout.text = GlobalVariables.payoutValue_Trio.ToString();
        lblBetAmount.text = GlobalVariables.betAmount_Trio.ToString();

        numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();
    }

    // Update is called once per frame
    void Update () {
        // On Android the Escape key is the system back button, so it acts like the back button
        // here.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonClicked();
        }
    }

    public void PlayButtonClicked(){
        GlobalVariables.isAuto = false;
        SceneManager.LoadScene ("scTrioMobile");
    }
    public void AutoPlay() {
        GlobalVariables.isAuto = true;
        SceneManager.LoadScene ("scTrio");
    }

    /// <summary>
    /// Back and Lobby go to the same place: the mobile lobby or the web lobby, depending on
    /// isMobile.
    /// </summary>
    public void BackButtonClicked(){
        if(GlobalVariables.isMobile){
            SceneManager.LoadScene ("scLobby");
        }else{
            SceneManager.LoadScene ("scWebLobby");
        }
    }

    public void LobbyButtonClicked(){
        if(GlobalVariables.isMobile){
            SceneManager.LoadScene ("scLobby");
        }else{
            SceneManager.LoadScene ("scWebLobby");
        }
    }

    public void DiceUpButton(){
        // Totals run from 3 to 18 and the payout table starts at 3, so the index is the total
        // minus 3. Going up from 9 to 10 reads valueTrio[7], and the 16 totals use indices 0 to
        // 15.
        if(GlobalVariables.diceNumber_Trio < 18){
            GlobalVariables.diceNumber_Trio = GlobalVariables.diceNumber_Trio + 1;
            lblDiceNumber.text = GlobalVariables.diceNumber_Trio.ToString();
            GlobalVariables.payoutValue_Trio = numbers.valueTrio[GlobalVariables.diceNumber_Trio - 3];
            lblPayout.text = GlobalVariables.payoutValue_Trio.ToString();
        }
    }

    public void DiceDownButton(){
        if(GlobalVariables.diceNumber_Trio > 3){
            GlobalVariables.diceNumber_Trio = GlobalVariables.diceNumber_Trio - 1;
            lblDiceNumber.text = GlobalVariables.diceNumber_Trio.ToString();
            GlobalVariables.payoutValue_Trio = numbers.valueTrio[GlobalVariables.diceNumber_Trio - 3];
            lblPayout.text = GlobalVariables.payoutValue_Trio.ToString();
        }
    }

    public void BetUpButton(){
        // Bets move in steps of 20 with a floor of 20; the max button sets 1000 directly.
        if(GlobalVariables.betAmount_Trio < GlobalVariables.Trio_MAX_BETAMOUNT){
            GlobalVariables.betAmount_Trio += 20;
            lblBetAmount.text = GlobalVariables.betAmount_Trio.ToString ();
        }
    }

    public void BetDownButton(){
        if(GlobalVariables.betAmount_Trio > 20){
            GlobalVariables.betAmount_Trio -= 20;
            lblBetAmount.text = GlobalVariables.betAmount_Trio.ToString ();
        }
    }
    public void BetMaxButton(){
        GlobalVariables.betAmount_Trio = 1000;
        lblBetAmount.text = GlobalVariables.betAmount_Trio.ToString ();
    }
    public void BetMinButton(){
        GlobalVariables.betAmount_Trio = 20;
        lblBetAmount.text = GlobalVariables.betAmount_Trio.ToString ();
    }

    public void HistoryView(){

    }

    /// <summary>
    /// One press time is shared: the max and min press methods record it. The up and down release
    /// methods each treat a hold of more than one second as a jump to 1000 or 20.
    /// </summary>
    private float _longClickDuration = 1.0F;
    private float _lastPress = -1;
    public void PressBetMaxButton() {
        Debug.Log ("press");
        _lastPress = Time.realtimeSinceStartup;
    }
    
    public void ReleaseBetUpButton() {
        Debug.Log ("release");
        if((Time.realtimeSinceStartup - _lastPress) > _longClickDuration) {
            DoLongPress_BetUpButton();
        }
    }
    
    private void DoLongPress_BetUpButton(){
        Debug.Log ("DoLongPress");
        BetMaxButton ();
    }
    
    public void PressBetMinButton() {
        Debug.Log ("press");
        _lastPress = Time.realtimeSinceStartup;
    }
    
    public void ReleaseBetDownButton() {
        Debug.Log ("release");
        if((Time.realtimeSinceStartup - _lastPress) > _longClickDuration) {
            DoLongPress_BetDownButton();
        }
    }
    
    private void DoLongPress_BetDownButton(){
        Debug.Log ("DoLongPress");
        BetMinButton ();
    }

    /// <summary>
    /// The left and right arrows move between selection screens, with lucky dice to the left and
    /// under/over to the right.
    /// </summary>
    public void ClickedLeftScene(){
        SceneManager.LoadScene ("scSelectionLuckyDice");
    }

    public void ClickedRightScene(){
        SceneManager.LoadScene ("scSelectionUnderOver");
    }
}
