/*
 * Runs the setup screen for the under/over mode: choosing over, under or seven, setting the bet,
 * and starting normal play or autoplay. Start shows the balance of the active currency and the
 * stored bet, and finds the choice buttons and the pays label by name. Payouts come from the
 * NumbersServer in the scene. Each choice is written to GlobalVariables, where the in-game popup
 * reads it back to restore the same selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectionUnderOver : MonoBehaviour {

    //Label for real and play money balance
    public UILabel lblRealBalance;
    public UILabel lblBalance;

    public UILabel lblBetAmount;

    private GameObject lblPaysNumber;

    private GameObject overBtn;
    private GameObject overBtnBack;
    private GameObject underBtn;
    private GameObject underBtnBack;
    private GameObject sevenBtn;
    private GameObject sevenBtnBack;
    /// <summary>
    /// 0 for over, 1 for under, 2 for seven; these are the same codes the in-game popup uses.
    /// </summary>
    public int selection;

    private NumbersServer numbers;

    void Awake(){
        // Stage number 3 for this screen; the trio screen uses 2.
        GlobalVariables.StageNum = 3;
    }

    // Use this for initialization
    void Start () {
        if(GlobalVariables.isRealMoney){
            lblRealBalance.text = GlobalVariables.userRealBalance.ToString();
            lblRealBalance.gameObject.SetActive(true);
        }else{
            lblBalance.text = GlobalVariables.userBalance.ToString();
            lblBalance.gameObject.SetActive (true);
        }

        lblBetAmount.text = GlobalVariables.betAmount_UnderOver.ToString();

        // Find matches only active objects, so a renamed or inactive button leaves its field null
        // and the click handlers then fail.
        overBtn = GameObject.Find ("Button(OVER)");
        overBtnBack = GameObject.Find ("overBackground");
        underBtn = GameObject.Find ("Button(UNDER)");
        underBtnBack = GameObject.Find ("underBackground");
        sevenBtn = GameObject.Find ("Button(7)");
        sevenBtnBack = GameObject.Find ("sevenBackground");
        // Start applies no choice, so the pays label keeps its scene text until one of the three
        // buttons is clicked.
        lblPaysNumber = GameObject.Find ("LabelPays");

        numbers = GameObject.Find ("NumberFromServer").GetComponent<NumbersServer> ();
    }

    // Update is called once per frame
    void Update () {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            BackButtonClicked();
        }
    }

    /// <summary>
    /// Plain play clears isAuto before loading the mobile scene, while AutoPlay sets it and loads a
    /// different scene.
    /// </summary>
    public void PlayButtonClicked(){
        GlobalVariables.isAuto = false;
        SceneManager.LoadScene ("scUnderOverMobile");
    }
    public void AutoPlay() {
        GlobalVariables.isAuto = true;
        SceneManager.LoadScene ("scUnderOver");
    }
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

    /// <summary>
    /// Disables the chosen button so it cannot be clicked again, gives it the dark sprite and
    /// resets the other two. Over and under both show and store slot 0 of the server values.
    /// </summary>
    public void OverButtonClicked(){
        overBtn.GetComponent<UIButton> ().enabled = false;
        overBtnBack.GetComponent<UISprite> ().spriteName = "Dark";
        underBtn.GetComponent<UIButton> ().enabled = true;
        underBtnBack.GetComponent<UISprite> ().spriteName = "Button";
        sevenBtn.GetComponent<UIButton> ().enabled = true;
        sevenBtnBack.GetComponent<UISprite> ().spriteName = "Button";
        selection = 0;
        GlobalVariables.diceNumber_UnderOver = selection;
        lblPaysNumber.GetComponent<UILabel>().text = numbers.valueUnderOver[0].ToString ();
        GlobalVariables.payoutValue_UnderOver = numbers.valueUnderOver[0];
    }
    
    public void UnderButtonClicked(){
        underBtn.GetComponent<UIButton> ().enabled = false;
        underBtnBack.GetComponent<UISprite> ().spriteName = "Dark";
        overBtn.GetComponent<UIButton> ().enabled = true;
        overBtnBack.GetComponent<UISprite> ().spriteName = "Button";
        sevenBtn.GetComponent<UIButton> ().enabled = true;
        sevenBtnBack.GetComponent<UISprite> ().spriteName = "Button";
        selection = 1;
        GlobalVariables.diceNumber_UnderOver = selection;
        lblPaysNumber.GetComponent<UILabel>().text = numbers.valueUnderOver[0].ToString ();
        GlobalVariables.payoutValue_UnderOver = numbers.valueUnderOver[0];
    }
    
    /// <summary>
    /// Seven alone uses slot 1, for both the pays label and the stored payout.
    /// </summary>
    public void SevenButtonClicked(){
        sevenBtn.GetComponent<UIButton> ().enabled = false;
        sevenBtnBack.GetComponent<UISprite> ().spriteName = "Dark";
        overBtn.GetComponent<UIButton> ().enabled = true;
        overBtnBack.GetComponent<UISprite> ().spriteName = "Button";
        underBtn.GetComponent<UIButton> ().enabled = true;
        underBtnBack.GetComponent<UISprite> ().spriteName = "Button";
        selection = 2;
        GlobalVariables.diceNumber_UnderOver = selection;
        lblPaysNumber.GetComponent<UILabel>().text = numbers.valueUnderOver[1].ToString ();
        GlobalVariables.payoutValue_UnderOver = numbers.valueUnderOver[1];
    }

    public void BetUpButton(){
        // Steps by 50 up to the cap, checked before adding; each change also refreshes the label.
        if(GlobalVariables.betAmount_UnderOver < GlobalVariables.UnderOver_MAX_BETAMOUNT){
            GlobalVariables.betAmount_UnderOver += 50;
            lblBetAmount.text = GlobalVariables.betAmount_UnderOver.ToString();
        }
    }
    
    public void BetDownButton(){
        if(GlobalVariables.betAmount_UnderOver > 50){
            GlobalVariables.betAmount_UnderOver -= 50;
            lblBetAmount.text = GlobalVariables.betAmount_UnderOver.ToString();
        }
    }
    /// <summary>
    /// Max writes 5000 directly rather than reading UnderOver_MAX_BETAMOUNT.
    /// </summary>
    public void BetMaxButton(){
        GlobalVariables.betAmount_UnderOver = 5000;
        lblBetAmount.text = GlobalVariables.betAmount_UnderOver.ToString();
    }
    public void BetMinButton(){
        GlobalVariables.betAmount_UnderOver = 50;
        lblBetAmount.text = GlobalVariables.betAmount_UnderOver.ToString();
    }

    public void HistoryView(){

    }

    /// <summary>
    /// The two bet buttons share one press time. Releasing either one more than a second after a
    /// press jumps the bet to 5000 or 50.
    /// </summary>
    private float _longClickDuration = 1.0F;
    private float _lastPress = -1;
    public void PressBetUpButton() {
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
    
    public void PressBetDownButton() {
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
    /// This screen sits between the trio screen on the left and the P2P screen on the right.
    /// </summary>
    public void ClickedLeftScene(){
        SceneManager.LoadScene ("scSelectionTrio");
    }

    public void ClickedRightScene(){
        SceneManager.LoadScene ("scSelectionP2P");
    }
}
