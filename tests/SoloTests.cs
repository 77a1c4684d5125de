/*
 * Tests for the lobby carousel, the game selection screens, whole dice rounds and the in-round
 * play controls, all built on World. Targets, bets, payouts, balances and the auto-play count live
 * in GlobalVariables. A screen therefore reads values set before it is built, and a reloaded scene
 * sees what the previous round stored. Round tests put a builder in Host.scenes that calls
 * Program.BuildRound and passes preset totals to Fill, then load that scene. A lost round reloads
 * it, so these tests wait with Host.RunUntil. Held buttons are tested by pressing, running past
 * one second and releasing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests : World
{
    private static LobbySelection Carousel(bool lobby, int items)
    {
        // Builds an inactive carousel whose menu items are the active children Item0 up to
        // Item(items-1). Passing lobby true makes it the menu carousel; false makes it the game
        // carousel.
        GameObject go = Program.Make("Carousel", typeof(UICenterOnChild), typeof(LobbySelection));
        Transform[] children = Enumerable.Range(0, items).Select(i => Child(go, "Item" + i, true).transform).ToArray();
        Host.Set(go.GetComponent<LobbySelection>(), "menuItems", children);
        Host.Set(go.GetComponent<LobbySelection>(), "lobby", lobby);
        go.SetActive(true);
        Host.Frame();
        return go.GetComponent<LobbySelection>();
    }

    private static string Centred(LobbySelection carousel)
    {
        // Gives the name of the object that UICenterOnChild currently centres.
        return carousel.GetComponent<UICenterOnChild>().centeredObject.name;
    }

    [Fact]
    public void Carousel_centres_the_current_item_and_wraps_at_both_ends()
    {
        // With five games the carousel starts on Item0 with spring strength 8. Left from 0 wraps
        // to 4, which is P2P in the static gameIndex, and two rights then go from 4 to 0 to 1.
        LobbySelection games = Carousel(false, 5);
        Assert.Equal("Item0", Centred(games));
        Assert.Equal(8f, games.GetComponent<UICenterOnChild>().springStrength);
        games.OnClick_Left();
        Assert.Equal(LobbySelection.GAME_SELECT.P2P, LobbySelection.gameIndex);
        Assert.Equal("Item4", Centred(games));
        games.OnClick_Right();
        games.OnClick_Right();
        Assert.Equal("Item1", Centred(games));

        // With three menu items, left from 0 wraps to 2, which is SETTINGS, kept on the instance's
        // Index. Two rights then go from 2 to 0 to 1.
        LobbySelection menu = Carousel(true, 3);
        menu.OnClick_Left();
        Assert.Equal("Item2", Centred(menu));
        Assert.Equal(LobbySelection.MENU_SELECT.SETTINGS, menu.Index);
        menu.OnClick_Right();
        menu.OnClick_Right();
        Assert.Equal("Item1", Centred(menu));
    }

    [Fact]
    public void Play_loads_the_chosen_game_and_android_back_returns_to_the_lobby()
    {
        LobbySelection.gameIndex = LobbySelection.GAME_SELECT.TRIO;
        Active("Play", typeof(MobileSceneSelect)).GetComponent<MobileSceneSelect>().OnClick_Play();
        Assert.Equal("scTrioMobile", Scene());

        // A fresh MobileSceneSelect ignores Escape when not on Android. On Android it loads
        // scLobby after a frame.
        Active("Play", typeof(MobileSceneSelect));
        Host.Press(KeyCode.Escape);
        Assert.Equal("scTrioMobile", Scene());
        Host.platform = RuntimePlatform.Android;
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("scLobby", Scene());
    }
}

public class SelectionScreenTests : World
{
    /// <summary>
    /// These labels are shared across tests, and each call to Screens replaces all five with new
    /// ones.
    /// </summary>
    private static UILabel real, play, payout, bet, number;

    private static void Screens(params string[] buttons)
    {
        // Each screen gets a NumbersServer first. Names starting with Button get a UIButton, and
        // the others get a UISprite that holds a background.
        Active("NumberFromServer", typeof(NumbersServer));
        foreach (string name in buttons)
        {
            Active(name, name.StartsWith("Button") ? typeof(UIButton) : typeof(UISprite));
        }
        real = Label();
        play = Label();
        payout = Label();
        bet = Label();
        number = Label();
    }

    [Fact]
    public void P2P_screen_sets_target_side_and_bet_then_plays()
    {
        Screens("Button(OVER)", "overBackground", "Button(UNDER)", "underBackground");
        SelectionP2P screen = Make<SelectionP2P>("Selection", "lblRealBalance", real, "lblBalance", play, "lblPayout", payout, "lblBetAmount", bet);
        Host.Frame();
        // With play money as the default, the play label shows 10000 and the real label is hidden.
        Assert.True(play.gameObject.activeSelf);
        Assert.Equal("10000", play.text);
        Assert.False(real.gameObject.activeSelf);

        // Up from target 6 gives a payout of 1, and a second up reaches 8 with a payout of 9. Down
        // from 2 leaves it at 2.
        GlobalVariables.diceNumber_Doubles = 6;
        screen.DiceUpButton();
        Assert.Equal("1", payout.text);
        screen.DiceUpButton();
        Assert.Equal(8, GlobalVariables.diceNumber_Doubles);
        Assert.Equal("9", payout.text);
        GlobalVariables.diceNumber_Doubles = 2;
        screen.DiceDownButton();
        Assert.Equal(2, GlobalVariables.diceNumber_Doubles);

        // Picking under seven disables its button, darkens its background, leaves over's
        // background as Button and sets the target to 0.
        screen.UnderSevenButton();
        Assert.False(GameObject.Find("Button(UNDER)").GetComponent<UIButton>().enabled);
        Assert.Equal("Dark", Sprite("underBackground"));
        Assert.Equal("Button", Sprite("overBackground"));
        Assert.Equal(0, GlobalVariables.diceNumber_Doubles);

        // Up goes from the starting bet to 100, and Min then Down gives 50, so 50 is the floor.
        // Holding Max for 1.1 seconds reaches 2000, which Up cannot pass, and a Min press released
        // at once leaves the bet at 2000.
        screen.BetUpButton();
        Assert.Equal("100", bet.text);
        screen.BetMinButton();
        screen.BetDownButton();
        Assert.Equal(50, GlobalVariables.betAmount_Doubles);
        screen.PressBetMaxButton();
        Host.Run(1.1f);
        screen.ReleaseBetUpButton();
        Assert.Equal("2000", bet.text);
        screen.BetUpButton();
        Assert.Equal(2000, GlobalVariables.betAmount_Doubles);
        screen.PressBetMinButton();
        screen.ReleaseBetDownButton();
        Assert.Equal(2000, GlobalVariables.betAmount_Doubles);

        // Play clears auto mode before loading the P2P lobby scene. Left and right move to the
        // neighbouring selection scenes, and when not on mobile Back goes to the web lobby.
        GlobalVariables.isAuto = true;
        screen.PlayButtonClicked();
        Assert.False(GlobalVariables.isAuto);
        Assert.Equal("scPhotonLobbyMobile", Scene());
        screen.ClickedLeftScene();
        Assert.Equal("scSelectionUnderOver", Scene());
        screen.ClickedRightScene();
        Assert.Equal("scSelectionDoubles", Scene());
        GlobalVariables.isMobile = false;
        screen.BackButtonClicked();
        Assert.Equal("scWebLobby", Scene());
    }

    [Fact]
    public void Trio_screen_steps_target_and_bet_within_limits()
    {
        Screens();
        // With real money at 300, the real label shows 300 and the play label is hidden. The start
        // values are target 10, payout 8 and bet 20.
        GlobalVariables.isRealMoney = true;
        GlobalVariables.userRealBalance = 300;
        SelectionTrio screen = Make<SelectionTrio>("Selection", "lblRealBalance", real, "lblBalance", play, "lblDiceNumber", number, "lblPayout", payout, "lblBetAmount", bet);
        Host.Frame();
        Assert.Equal("300", real.text);
        Assert.False(play.gameObject.activeSelf);
        Assert.Equal(new[] { "10", "8", "20" }, new[] { number.text, payout.text, bet.text });

        // The target stops at 18 going up and at 3 going down, and both pay 200.
        GlobalVariables.diceNumber_Trio = 17;
        screen.DiceUpButton();
        screen.DiceUpButton();
        Assert.Equal(new[] { "18", "200" }, new[] { number.text, payout.text });
        GlobalVariables.diceNumber_Trio = 4;
        screen.DiceDownButton();
        screen.DiceDownButton();
        Assert.Equal(new[] { "3", "200" }, new[] { number.text, payout.text });

        // The bet steps by 20 with 20 as its floor. Holding Max and then pressing Up gives 1000,
        // and holding Min gives 20.
        screen.BetUpButton();
        Assert.Equal("40", bet.text);
        screen.BetDownButton();
        screen.BetDownButton();
        Assert.Equal(20, GlobalVariables.betAmount_Trio);
        screen.PressBetMaxButton();
        Host.Run(1.1f);
        screen.ReleaseBetUpButton();
        screen.BetUpButton();
        Assert.Equal("1000", bet.text);
        screen.PressBetMinButton();
        Host.Run(1.1f);
        screen.ReleaseBetDownButton();
        Assert.Equal("20", bet.text);

        // AutoPlay sets isAuto and loads scTrio, while Play clears isAuto and loads scTrioMobile.
        screen.AutoPlay();
        Assert.True(GlobalVariables.isAuto);
        Assert.Equal("scTrio", Scene());
        screen.PlayButtonClicked();
        Assert.False(GlobalVariables.isAuto);
        Assert.Equal("scTrioMobile", Scene());
        screen.ClickedLeftScene();
        Assert.Equal("scSelectionLuckyDice", Scene());
        screen.LobbyButtonClicked();
        Assert.Equal("scLobby", Scene());
    }

    [Fact]
    public void Under_over_screen_marks_the_pick_with_its_payout()
    {
        Screens("Button(OVER)", "overBackground", "Button(UNDER)", "underBackground", "Button(7)", "sevenBackground");
        UILabel pays = Active("LabelPays", typeof(UILabel)).GetComponent<UILabel>();
        SelectionUnderOver screen = Make<SelectionUnderOver>("Selection", "lblRealBalance", real, "lblBalance", play, "lblBetAmount", bet);
        Host.Frame();
        // The under/over bet starts at 50.
        Assert.Equal("50", bet.text);

        // Seven darkens only its own background and pays 5. Under sets target 1, pays 2 and
        // enables the seven button again.
        screen.SevenButtonClicked();
        Assert.Equal(new[] { "Dark", "Button", "Button" }, new[] { Sprite("sevenBackground"), Sprite("overBackground"), Sprite("underBackground") });
        Assert.Equal("5", pays.text);
        Assert.Equal(5, GlobalVariables.payoutValue_UnderOver);
        screen.UnderButtonClicked();
        Assert.Equal(1, GlobalVariables.diceNumber_UnderOver);
        Assert.Equal("2", pays.text);
        Assert.True(GameObject.Find("Button(7)").GetComponent<UIButton>().enabled);

        // Up gives 100, and Max then Up stays at 5000. Holding Down and then pressing Down returns
        // to 50.
        screen.BetUpButton();
        Assert.Equal("100", bet.text);
        screen.BetMaxButton();
        screen.BetUpButton();
        Assert.Equal("5000", bet.text);
        screen.PressBetDownButton();
        Host.Run(1.1f);
        screen.ReleaseBetDownButton();
        screen.BetDownButton();
        Assert.Equal("50", bet.text);

        // AutoPlay loads scUnderOver, Play loads the mobile scene, and right goes to the P2P
        // selection.
        screen.AutoPlay();
        Assert.Equal("scUnderOver", Scene());
        screen.PlayButtonClicked();
        Assert.Equal("scUnderOverMobile", Scene());
        screen.ClickedRightScene();
        Assert.Equal("scSelectionP2P", Scene());
    }
}

public class RoundTests : World
{
    private static void Doubles(params int[] totals)
    {
        // The builder runs on every load of scDoublesMobile, so each reload rebuilds the round and
        // passes the same totals to Fill for the doubles list.
        Host.scenes["scDoublesMobile"] = () =>
        {
            Program.BuildRound<SelectionPopupDoubles, Player_Doubles, DiceValues_Doubles>();
            Fill(GameObject.Find("Random").GetComponent<RandomNumber>().listRandomDoubles, totals);
        };
        UnityEngine.SceneManagement.SceneManager.LoadScene("scDoublesMobile");
        Host.Frame();
    }

    [Fact]
    public void Prepared_totals_are_sums_of_two_dice()
    {
        RandomNumber random = Active("Random", typeof(RandomNumber)).GetComponent<RandomNumber>();
        // Each of the three lists holds 1000 totals from 2 to 12, with 7 showing up more often
        // than 12, as sums of two dice do.
        foreach (var list in new[] { random.listRandomPlayerA, random.listRandomDoubles, random.listRandomLuckyDice })
        {
            Assert.Equal(1000, list.Count);
            Assert.All(list, total => Assert.InRange(total, 2, 12));
            Assert.True(list.Count(total => total == 7) > list.Count(total => total == 12));
        }
    }

    [Fact]
    public void Doubles_round_pays_a_double_under_seven_on_the_win_panel()
    {
        // A total of 2 is a double under seven. With 1000 in play money, the 50 bet goes out and
        // 450 comes in, leaving 1400.
        Doubles(2);
        GlobalVariables.userBalance = 1000;
        Object.FindObjectOfType<SelectionPopupDoubles>().RollButtonClicked();
        Player_Doubles player = Object.FindObjectOfType<Player_Doubles>();

        Assert.True(Host.RunUntil(() => player.winPanel.activeSelf, 5f));
        // For a total of 2, the first object of each dice array is shown.
        Assert.True(player.diceA[0].activeSelf && player.diceB[0].activeSelf);
        Assert.Equal("2", player.winlblDice.text);
        Assert.Equal("450", player.winMoney.text);
        Assert.Equal(1400f, GlobalVariables.userBalance);
        Assert.Equal(1, PlayerPrefs.GetInt("WinCountDoubles"));
        Assert.True(GameObject.Find("panelBlockforPlay").activeSelf);
    }

    [Fact]
    public void Doubles_over_seven_needs_a_double_over_seven()
    {
        // With target 1 and real money, CalculateValue takes the total and both dice.
        Active("DiceInfo", typeof(DiceValues_Doubles));
        DiceValues_Doubles values = GameObject.Find("DiceInfo").GetComponent<DiceValues_Doubles>();
        GlobalVariables.diceNumber_Doubles = 1;
        GlobalVariables.isRealMoney = true;
        GlobalVariables.userRealBalance = 100;

        // 4+4=10 is a double over seven and pays 450. 2+2=6 is a double under seven and 3+4=9 is
        // not a double, so both pay 0. Three 50 bets and one win give 100+450-150=400.
        values.CalculateValue(10, 4, 4);
        Assert.Equal(450, values.result());
        values.CalculateValue(6, 2, 2);
        Assert.Equal(0, values.result());
        values.CalculateValue(9, 3, 4);
        Assert.Equal(0, values.result());
        Assert.Equal(100 + 450 - 150, GlobalVariables.userRealBalance);
    }

    [Fact]
    public void Doubles_auto_roll_goes_on_across_reloads_until_funds_run_out()
    {
        // 7 is odd, so it is never a double, and 100 in play money covers two 50 bets.
        Doubles(7);
        GlobalVariables.userBalance = 100;
        SelectionPopupDoubles popup = Object.FindObjectOfType<SelectionPopupDoubles>();
        popup.SpeedButtonClicked();
        Assert.Equal("Turbo2", GameObject.Find("ButtonSpeed").GetComponent<UIButton>().normalSprite);

        // A 0.5 second hold acts as a plain press and leaves the auto panel hidden; a 1.1 second
        // hold opens it.
        popup.PressRollButton();
        Host.Run(0.5f);
        popup.ReleaseRollButton();
        Host.Run(1f);
        Assert.False(popup.panelAutoRoll.activeSelf);
        popup.PressRollButton();
        Host.Run(1.1f);
        Assert.True(popup.panelAutoRoll.activeSelf);
        popup.AutoRoll10times();
        Assert.True(GlobalVariables.isAuto);

        // The first roll runs its animation at speed 2. Two losses take the balance from 100 to 0,
        // auto play stops with the count at 9, and the Turbo2 sprite is still shown after the
        // reloads.
        popup.RollButtonClicked();
        Host.Frame();
        Assert.Equal(2f, Object.FindObjectOfType<Player_Doubles>().diceAnim_first["CINEMA_4D_Main"].speed);
        Assert.True(Host.RunUntil(() => !GlobalVariables.isAuto, 20f));
        Assert.Equal(2, PlayerPrefs.GetInt("LoseCountDoubles"));
        Assert.Equal(9, GlobalVariables.autoplayNum);
        Assert.Equal(0f, GlobalVariables.userBalance);
        Assert.Equal("Turbo2", Sprite("speedBackground"));
    }

    [Fact]
    public void Lucky_dice_round_hides_the_pivot_on_a_win_and_reloads_on_a_loss()
    {
        Host.scenes["scLuckyDiceMobile"] = () =>
        {
            Program.BuildRound<SelectionPopupLuckyDice, Player_LuckyDice, DiceValues_LuckyDice>();
            // Totals 3 and then 12 are passed to Fill on every load.
            Fill(GameObject.Find("Random").GetComponent<RandomNumber>().listRandomLuckyDice, 3, 12);
        };
        SelectionPopupLuckyDice popup = Load();
        // Six downs and then one up leave the target at 3, which pays 16.
        popup.DiceDownButton();
        popup.DiceDownButton();
        popup.DiceDownButton();
        popup.DiceDownButton();
        popup.DiceDownButton();
        popup.DiceDownButton();
        popup.DiceUpButton();
        Assert.Equal(3, GlobalVariables.diceNumber);
        Assert.Equal(16, GlobalVariables.payoutValue);

        // A total of 3 wins 16 times the 50 bet, so 800, and the pivot is hidden.
        Player_LuckyDice player = Roll(popup);
        Assert.True(player.winPanel.activeSelf);
        Assert.False(popup.objPivot.activeSelf);
        Assert.Equal("800", player.winMoney.text);
        Assert.Equal(1, PlayerPrefs.GetInt("WinCountLucky"));

        // After a fresh load the round loses and the scene reloads, so Roll's player is destroyed
        // and tests false. The balance ends at 10000 + 800 - 100, from two 50 bets.
        Assert.False(Roll(Load()));
        Assert.Equal(1, PlayerPrefs.GetInt("LoseCountLucky"));
        Assert.NotNull(Object.FindObjectOfType<SelectionPopupLuckyDice>());
        Assert.Equal(10000f + 800 - 100, GlobalVariables.userBalance);
    }

    private static SelectionPopupLuckyDice Load()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("scLuckyDiceMobile");
        Host.Frame();
        return Object.FindObjectOfType<SelectionPopupLuckyDice>();
    }

    // Runs a round from the Roll button until the win panel shows or the scene reloads.
    private static Player_LuckyDice Roll(SelectionPopupLuckyDice popup)
    {
        popup.RollButtonClicked();
        // The pivot's collider stays off while the round runs.
        Assert.False(popup.objPivot.GetComponent<BoxCollider>().enabled);
        Player_LuckyDice player = Object.FindObjectOfType<Player_LuckyDice>();
        // A destroyed player compares as false in Unity, which marks the reload after a loss.
        Assert.True(Host.RunUntil(() => !player || player.winPanel.activeSelf, 5f));
        return player;
    }

    [Fact]
    public void Lucky_dice_auto_roll_panel_confirms_or_cancels()
    {
        // The round is built directly, without loading a scene.
        Program.BuildRound<SelectionPopupLuckyDice, Player_LuckyDice, DiceValues_LuckyDice>();
        Host.Frame();
        SelectionPopupLuckyDice popup = Object.FindObjectOfType<SelectionPopupLuckyDice>();
        // Holding Roll past one second hides the pivot and opens the auto panel. Cancel brings the
        // pivot back and clears auto mode and the block panel.
        popup.PressRollButton();
        Host.Run(1.1f);
        Assert.False(popup.objPivot.activeSelf);
        Assert.True(popup.panelAutoRoll.activeSelf);
        popup.AutoRollCancel();
        Assert.True(popup.objPivot.activeSelf);
        Assert.False(popup.panelAutoRoll.activeSelf || GlobalVariables.isAuto || popup.panelBlock.activeSelf);

        // Choosing 50 sets the count, turns auto mode on, and shows the stop button and the pivot.
        popup.AutoRoll50times();
        Assert.Equal(50, GlobalVariables.autoplayNum);
        Assert.True(GlobalVariables.isAuto && popup.btnStopAuto.activeSelf && popup.objPivot.activeSelf);
    }
}

public class PlayControlTests : World
{
    private static T Popup<T>(params string[] buttons) where T : MonoBehaviour
    {
        Active("NumberFromServer", typeof(NumbersServer));
        // Besides the named buttons, every popup gets the speed button and its background sprite.
        foreach (string name in buttons.Concat(new[] { "ButtonSpeed", "speedBackground" }))
        {
            Active(name, name.StartsWith("Button") ? typeof(UIButton) : typeof(UISprite));
        }
        // The popup is made inactive, so the six fields below are set before its start-up code
        // runs. Each field gets a new object, which the asserts later expect a roll to activate.
        GameObject go = Program.Make("ButtonManager", typeof(T));
        foreach (string field in new[] { "playerManager", "diceObject", "panelAutoRoll", "btnStopAuto", "panelBlock", "panelBlockforPlay" })
        {
            Host.Set(go.GetComponent<T>(), field, Program.Make(field));
        }
        return go.GetComponent<T>();
    }

    [Fact]
    public void Trio_controls_step_the_target_roll_and_choose_auto_rolls()
    {
        SelectionPopupTrio popup = Popup<SelectionPopupTrio>();
        popup.objPivot = Active("Pivot", typeof(BoxCollider));
        popup.gameObject.SetActive(true);
        Host.Frame();

        // The trio target caps at 18, paying 200, and stepping down to 17 pays 50.
        GlobalVariables.diceNumber_Trio = 17;
        popup.DiceUpButton();
        popup.DiceUpButton();
        Assert.Equal(18, GlobalVariables.diceNumber_Trio);
        Assert.Equal(200f, GlobalVariables.payoutValue_Trio);
        popup.DiceDownButton();
        Assert.Equal(50f, GlobalVariables.payoutValue_Trio);

        // Roll shows the dice, the player manager and the play block, and turns the pivot collider
        // off.
        popup.RollButtonClicked();
        Assert.True(popup.diceObject.activeSelf && popup.playerManager.activeSelf && popup.panelBlockforPlay.activeSelf);
        Assert.False(popup.objPivot.GetComponent<BoxCollider>().enabled);

        // A held Roll hides the pivot. Choosing 20 auto rolls turns auto mode on and shows the
        // stop button and the pivot, and cancel ends auto mode.
        popup.PressRollButton();
        Host.Run(1.1f);
        Assert.False(popup.objPivot.activeSelf);
        popup.AutoRoll20times();
        Assert.Equal(20, GlobalVariables.autoplayNum);
        Assert.True(GlobalVariables.isAuto && popup.btnStopAuto.activeSelf && popup.objPivot.activeSelf);
        popup.AutoRollCancel();
        Assert.False(GlobalVariables.isAuto);

        // Speed cycles through three states: the first click gives Turbo2, the second Turbo, and
        // the third sets animation speed back to 1.
        popup.SpeedButtonClicked();
        popup.SpeedButtonClicked();
        Assert.Equal("Turbo", Sprite("speedBackground"));
        popup.SpeedButtonClicked();
        Assert.Equal(1, SelectionPopupTrio.animationSpeed);
    }

    [Fact]
    public void Trio_auto_play_goes_on_at_start_only_while_funds_last()
    {
        // With auto mode on and 5 rolls left, activating the popup spends one, leaving 4. It then
        // starts a roll and shows the stop button.
        GlobalVariables.isAuto = true;
        GlobalVariables.autoplayNum = 5;
        SelectionPopupTrio popup = Popup<SelectionPopupTrio>();
        popup.objPivot = Active("Pivot", typeof(BoxCollider));
        popup.gameObject.SetActive(true);
        Host.Frame();
        Assert.Equal(4, GlobalVariables.autoplayNum);
        Assert.True(popup.diceObject.activeSelf && popup.btnStopAuto.activeSelf);

        Host.Reset();
        // With a zero balance the popup ends auto mode and the dice stay hidden.
        GlobalVariables.userBalance = 0;
        popup = Popup<SelectionPopupTrio>();
        popup.gameObject.SetActive(true);
        Host.Frame();
        Assert.False(GlobalVariables.isAuto);
        Assert.False(popup.diceObject.activeSelf);
    }

    [Fact]
    public void Under_over_controls_restore_the_last_pick_and_roll()
    {
        // Target 1 is under, and the popup restores it on start. The under button is disabled with
        // the sprite click_under, the others show fill sprites, and its scale tween is played to
        // 1.
        GlobalVariables.diceNumber_UnderOver = 1;
        SelectionPopupUnderOver popup = Popup<SelectionPopupUnderOver>("ButtonOver", "overBackground", "ButtonUnder", "underBackground", "ButtonSeven", "sevenBackground");
        GameObject under = GameObject.Find("ButtonUnder");
        under.AddComponent<UIPlayTween>();
        under.AddComponent<TweenScale>();
        popup.gameObject.SetActive(true);
        Host.Frame();
        Assert.False(under.GetComponent<UIButton>().enabled);
        Assert.Equal(new[] { "click_under", "Fill_over", "fill_7" }, new[] { Sprite("underBackground"), Sprite("overBackground"), Sprite("sevenBackground") });
        Assert.Equal(1f, under.GetComponent<TweenScale>().tweenFactor);

        // Seven is target 2 and pays 5; over is target 0 and pays 2.
        popup.SevenButtonClicked();
        Assert.Equal(new[] { 2, 5 }, new[] { GlobalVariables.diceNumber_UnderOver, GlobalVariables.payoutValue_UnderOver });
        popup.OverButtonClicked();
        Assert.Equal(new[] { 0, 2 }, new[] { GlobalVariables.diceNumber_UnderOver, GlobalVariables.payoutValue_UnderOver });

        // Up goes from 50 to 100. A held Up then Up ends at 5000, and Min then Down ends at 50.
        popup.BetUpButton();
        Assert.Equal(100, GlobalVariables.betAmount_UnderOver);
        popup.PressBetUpButton();
        Host.Run(1.1f);
        popup.ReleaseBetUpButton();
        popup.BetUpButton();
        Assert.Equal(5000, GlobalVariables.betAmount_UnderOver);
        popup.BetMinButton();
        popup.BetDownButton();
        Assert.Equal(50, GlobalVariables.betAmount_UnderOver);

        popup.RollButtonClicked();
        Assert.True(popup.diceObject.activeSelf && popup.playerManager.activeSelf && popup.panelBlockforPlay.activeSelf);
        popup.PressRollButton();
        Host.Run(1.1f);
        // Infinite auto sets a count of 1000, turns auto mode on, shows the stop button and closes
        // the auto panel.
        popup.AutoRollInfinite();
        Assert.Equal(1000, GlobalVariables.autoplayNum);
        Assert.True(GlobalVariables.isAuto && popup.btnStopAuto.activeSelf && !popup.panelAutoRoll.activeSelf);
        popup.SpeedButtonClicked();
        Assert.Equal("Turbo2", Sprite("speedBackground"));
    }
}
