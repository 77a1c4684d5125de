/*
 * Tests for a two-player dice-betting game on PhotonNetwork. RoomTests covers the lobby: player
 * listings, opening and closing the room, starting the match scene, and leaving or pausing.
 * MatchTests loads scNetworkGame through the Match builder, which wires panels, dice, labels and
 * tweens. It then plays rounds by advancing time with Host.Run and injecting the other client's
 * RPCs with view.Receive, and checks what was recorded in PhotonNetwork.sent. Each test sets the
 * static PhotonNetwork and GlobalVariables state before the components are made, so those
 * components find it already in place.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : World
{
    /// <summary>
    /// Which of the two is the local player, and which is master, depends only on the argument
    /// order passed to Lobby or Join.
    /// </summary>
    private readonly PhotonPlayer ann = new PhotonPlayer("Ann"), bob = new PhotonPlayer("Bob");

    /// <summary>
    /// Builds a room scene for the local player. With master true, the local player is the first in
    /// the list; otherwise it is the last. The returned PlayerLayoutGroup is wired to a listing
    /// prefab and to the splash, creating, hosting and room-list panels.
    /// </summary>
    private static PlayerLayoutGroup Lobby(bool master, params PhotonPlayer[] players)
    {
        PhotonNetwork.isMasterClient = master;
        // Lobby(false, bob, ann), for example, makes Ann the local player, but not the master.
        PhotonNetwork.player = players[master ? 0 : players.Length - 1];
        PhotonNetwork.playerList = players;
        PhotonNetwork.room = new Room();
        // The user name is copied from the local nickname because listings and room labels read
        // GlobalVariables.userName.
        GlobalVariables.userName = PhotonNetwork.player.NickName;
        Active("PlayerNetwork", typeof(PlayerNetwork));
        GameObject listing = Host.Prefab("Listing");
        listing.AddComponent<PlayerListing>();
        // Each listing gets its label through the private _playerNameButton field, so the text
        // read later by Listings comes from this UILabel.
        Host.Set(listing.GetComponent<PlayerListing>(), "_playerNameButton", Child(listing, "Name", true, typeof(UILabel)).GetComponent<UILabel>());
        Make<MainCanvasManager>("Canvases", "_lobbyCanvas", Active("Lobby", typeof(LobbyCanvas)).GetComponent<LobbyCanvas>(), "_currentRoomCanvas", Active("Room", typeof(CurrentRoomCanvas)).GetComponent<CurrentRoomCanvas>());
        // Only Creating is made with Active. The host test expects Creating hidden and Hosting
        // shown once the room is joined.
        return Make<PlayerLayoutGroup>("Players", "_playerListingPrefab", listing, "splashScreen", Program.Make("Splash"), "creatingRoomPanel", Active("Creating"), "hostingPanel", Program.Make("Hosting"), "roomList", Program.Make("RoomList"));
    }

    /// <summary>
    /// Runs one frame before reading, so listing changes made by the handlers are in place. It then
    /// returns each child's label text in sibling order.
    /// </summary>
    private static string[] Listings(PlayerLayoutGroup players)
    {
        Host.Frame();
        return players.transform.Cast<Transform>().Select(t => t.GetComponentInChildren<UILabel>().text).ToArray();
    }

    /// <summary>
    /// A later sibling index means the object draws in front of earlier ones in the UI, so the
    /// tests compare indices to see which canvas is on top.
    /// </summary>
    private static int Sibling(string name)
    {
        return GameObject.Find(name).transform.GetSiblingIndex();
    }

    [Fact]
    public void Host_lists_itself_then_a_second_player_closes_the_room_and_starts_the_match()
    {
        // Ann is the local player but not the master. The test joins, leaves, and then rejoins as
        // master.
        PlayerLayoutGroup players = Lobby(false, bob, ann);
        Host.Broadcast("OnJoinedRoom");
        players.OnClickLeaveRoom();
        PhotonNetwork.isMasterClient = true;
        PhotonNetwork.playerList = new[] { ann };
        PhotonNetwork.room = new Room();
        // A stray listing is added before the second join, so the single "Ann" entry below shows
        // that joining clears old children.
        Child(players.gameObject, "Old listing", true, typeof(UILabel));
        Host.Broadcast("OnJoinedRoom");
        Assert.Equal(new[] { "Ann" }, Listings(players));
        // An empty scene name means no level load has been requested yet.
        Assert.Equal("", Scene());
        Assert.True(GameObject.Find("Hosting") && !GameObject.Find("Creating"));
        // The room canvas must sit above the lobby canvas once inside a room.
        Assert.True(Sibling("Room") > Sibling("Lobby"));

        // The same button toggles IsOpen and IsVisible together: the first click closes and hides
        // the room, and the second click reopens it.
        players.OnClickRoomState();
        Assert.False(PhotonNetwork.room.IsOpen || PhotonNetwork.room.IsVisible);
        players.OnClickRoomState();
        Assert.True(PhotonNetwork.room.IsOpen && PhotonNetwork.room.IsVisible);

        // When a second player connects, the room is closed, scNetworkGame is loaded and the
        // player names are stored in playerList order.
        PhotonNetwork.playerList = new[] { ann, bob };
        Host.Broadcast("OnPhotonPlayerConnected", bob);
        Assert.False(PhotonNetwork.room.IsOpen || PhotonNetwork.room.IsVisible);
        Assert.Equal("scNetworkGame", Scene());
        Assert.Equal(new[] { "Ann", "Bob" }, PlayerNetwork.Instance.playerName);
    }

    [Fact]
    public void Guest_sees_a_leaver_go_and_the_lobby_come_back_then_leaves_or_pauses()
    {
        // Bob is the local guest here, so the hosting panel must stay hidden.
        PlayerLayoutGroup players = Lobby(false, ann, bob);
        Host.Broadcast("OnJoinedRoom");
        Assert.Equal(new[] { "Ann", "Bob" }, Listings(players));
        Assert.Equal(new[] { "Ann", "Bob" }, PlayerNetwork.Instance.playerName);
        Assert.False(GameObject.Find("Hosting"));
        // Neither start nor room-state clicks have any effect for a non-master: the room stays
        // open and no scene loads.
        GameObject.Find("Room").GetComponent<CurrentRoomCanvas>().OnClickStartDelayed();
        players.OnClickRoomState();
        Assert.True(PhotonNetwork.room.IsOpen);
        Assert.Equal("", Scene());

        // After the other player leaves, one listing remains and the lobby canvas returns in front
        // of the room canvas.
        PhotonNetwork.playerList = new[] { bob };
        Host.Broadcast("OnPhotonPlayerDisconnected", ann);
        Assert.Single(Listings(players));
        Assert.True(Sibling("Lobby") > Sibling("Room"));

        // Becoming master this way makes the client leave the room, which is why room is null.
        Host.Broadcast("OnMasterClientSwitched", bob);
        Assert.Null(PhotonNetwork.room);
        players.OnClickLeaveRoom();
        Assert.True(GameObject.Find("Splash") && GameObject.Find("RoomList"));

        // Pausing the application disconnects the client and sends it back to scSelection.
        Host.Broadcast("OnApplicationPause", true);
        Assert.False(PhotonNetwork.connected);
        Assert.Equal("scSelection", Scene());
    }

    [Fact]
    public void Room_counter_leaves_out_rooms_the_user_cannot_afford_and_a_listing_shows_host_and_bet()
    {
        // Three rooms, only the first flagged realMoney. The count depends on the user's balances
        // and each room's flag: two rooms are counted with the starting balances, and one after
        // the balances change below.
        PhotonNetwork.roomList = new[] { true, false, false }.Select(real => new RoomInfo { CustomProperties = { { "realMoney", real } } }).ToArray();
        UILabel count = Label();
        Make<PlayerCounterP2P>("Counter", "hostCountLabel", count);
        Host.Broadcast("OnReceivedRoomListUpdate");
        Assert.Equal("Num players hosting: 2", count.text);
        GlobalVariables.userRealBalance = 5;
        GlobalVariables.userBalance = 0;
        Host.Broadcast("OnReceivedRoomListUpdate");
        Assert.Equal("Num players hosting: 1", count.text);

        GlobalVariables.userName = "Ann";
        // The listing text is built as "userName : bet", so Ann and 200 give "Ann : 200". The
        // named text gives "name : Ann, BetAmount : 200".
        GlobalVariables.betAmount_Doubles = 200;
        Make<MainCanvasManager>("Canvases", "_lobbyCanvas", Active("Lobby", typeof(LobbyCanvas)).GetComponent<LobbyCanvas>());
        UILabel label = Label();
        GameObject listing = Program.Make("Listing", typeof(UIButton), typeof(RoomListing));
        Host.Set(listing.GetComponent<RoomListing>(), "_buttonText", label);
        listing.SetActive(true);
        UIButton button = listing.GetComponent<UIButton>();
        // A no-op handler is added so that the empty list after Destroy shows the whole onClick
        // list is cleared, not just the listing's own entry.
        button.onClick.Add(new EventDelegate(() => { }));
        UnityEngine.UI.Text text = Active("Text", typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
        Make<RoomListing>("Named", "_rooomNameText", text);
        Host.Frame();
        Assert.Equal("Ann : 200", label.text);
        Assert.Equal("name : Ann, BetAmount : 200", text.text);

        Object.Destroy(listing);
        Host.Frame();
        Assert.Empty(button.onClick);
    }
}

public class MatchTests : World
{
    private readonly PhotonPlayer ann = new PhotonPlayer("Ann"), bob = new PhotonPlayer("Bob");
    /// <summary>
    /// Dice totals that Match loads into RandomNumber.listRandomPlayerA. Tests that need a
    /// different local roll replace the value before Join.
    /// </summary>
    private int[] totals = { 8 };
    /// <summary>
    /// Indexed by casting a PanelManager.PANEL value to int, matching the order in which Match
    /// creates them.
    /// </summary>
    private GameObject[] panels;
    private GameObject betScreen;
    private UILabel turn, first, second;
    private UILabel[] names, amounts;

    /// <summary>
    /// Joins as Ann the master or Bob the guest and loads the match; the other client's calls are
    /// delivered through the returned view.
    /// </summary>
    private PhotonView Join(bool master)
    {
        // Network state is set before the scene load, so the match components see the right role
        // and both players.
        PhotonNetwork.isMasterClient = master;
        PhotonNetwork.player = master ? ann : bob;
        PhotonNetwork.playerList = new[] { ann, bob };
        PhotonNetwork.room = new Room();
        GlobalVariables.userName = PhotonNetwork.player.NickName;
        // Registers Match as the builder that runs when scNetworkGame is loaded.
        Host.scenes["scNetworkGame"] = Match;
        // PlayerNetwork is created before the load, and its PhotonView is the channel through
        // which the tests deliver the other client's RPCs.
        PhotonView view = Active("PlayerNetwork", typeof(PlayerNetwork)).GetComponent<PhotonView>();
        PhotonNetwork.LoadLevel("scNetworkGame");
        // One frame lets the loaded scene's components start before the test continues.
        Host.Frame();
        return view;
    }

    // scNetworkGame's objects.
    private void Match()
    {
        // Every local roll draws from this list, so with the default { 8 } the local total is
        // always 8.
        Fill(Active("Random", typeof(RandomNumber)).GetComponent<RandomNumber>().listRandomPlayerA, totals);
        // Ten inactive panels, each named after the PanelManager.PANEL value of its index and
        // carrying a UIButton.
        panels = Enumerable.Range(0, 10).Select(i => Child(Active("Panels"), ((PanelManager.PANEL)i).ToString(), false, typeof(UIButton))).ToArray();
        Make<PanelManager>("PanelManager", "Panels", panels);

        // The four match components share one inactive object. It is activated only at the end, so
        // every field is wired before the components start.
        GameObject go = Program.Make("PlayerManagement", typeof(PlayerManagement), typeof(DiceManagerPvP), typeof(ResultManager), typeof(BettingScreen));
        PlayerManagement match = go.GetComponent<PlayerManagement>();
        match.DiceResultP1 = first = Active("P1", typeof(UILabel), typeof(TweenScale)).GetComponent<UILabel>();
        match.DiceResultP2 = second = Active("P2", typeof(UILabel), typeof(TweenScale)).GetComponent<UILabel>();
        Host.Set(match, "playerTurnText", turn = Label("Turn"));
        Host.Set(match, "diceClient", Dice<DiceMovementClient>("ClientDice"));
        Host.Set(match, "playerNames", names = new[] { Label(), Label(), Label(), Label() });
        foreach (string tween in new[] { "openBetScreen", "closeBetScreen", "openPlayerTurnScreen", "closePlayerTurnScreen", "openPlayerTurnBar", "closePlayerTurnBar" })
        {
            Host.Set(match, tween, Active(tween, typeof(UIPlayTween)).GetComponent<UIPlayTween>());
        }
        GameObject score = Active("Score");
        Child(score, "ScoreLabel", true, typeof(UILabel));
        Host.Set(match, "scoreTweenPanel", score);
        Host.Set(go.GetComponent<DiceManagerPvP>(), "dice", Dice<DiceMovementHost>("HostDice"));
        Host.Set(go.GetComponent<BettingScreen>(), "bettingScreen", betScreen = Program.Make("BetScreen"));
        Host.Set(go.GetComponent<BettingScreen>(), "betLabel", (amounts = new[] { Label(), Label() })[0]);
        Host.Set(go.GetComponent<BettingScreen>(), "potLabel", amounts[1]);
        // The first two panels are the ones the tests click as the master's and the guest's roll
        // buttons; both call RollDice.
        foreach (GameObject button in panels.Take(2))
        {
            button.GetComponent<UIButton>().onClick.Add(new EventDelegate(go.GetComponent<DiceManagerPvP>().RollDice));
        }
        go.SetActive(true);
    }

    // Dice whose two dice have six faces each.
    private static GameObject Dice<T>(string name) where T : Component
    {
        // Each die's six face objects go into diceA or diceB in order, so array index 0 is face 1.
        // This is why the tests add one to a sent face index to get the object name.
        GameObject dice = Program.Make(name, typeof(T));
        foreach (string die in new[] { "One", "Two" })
        {
            GameObject body = Child(dice, name + die, true, typeof(DisableChildren));
            Host.Set(dice.GetComponent<T>(), die == "One" ? "diceA" : "diceB", Enumerable.Range(1, 6).Select(i => Child(body, die + i)).ToArray());
            Host.Set(dice.GetComponent<T>(), "die" + die, body.GetComponent<DisableChildren>());
        }
        return dice;
    }

    /// <summary>
    /// Returns every recorded outgoing RPC with the given method name, in send order.
    /// </summary>
    private static PhotonNetwork.Sent[] Sent(string method)
    {
        return PhotonNetwork.sent.Where(s => s.method == method).ToArray();
    }

    private bool Shown(PanelManager.PANEL panel)
    {
        return panels[(int)panel].activeSelf;
    }

    [Fact]
    public void Master_takes_the_stake_shows_the_bet_and_waits_for_the_opponent_before_its_turn()
    {
        SelectionP2P selection = Program.Make("Selection", typeof(SelectionP2P)).GetComponent<SelectionP2P>();
        selection.lblBetAmount = Label();
        // The maximum bet is chosen before joining: the balance drops to 8000, the bet label shows
        // 2000 and the pot shows twice that, 4000.
        selection.BetMaxButton();
        selection.PlayButtonClicked();
        PhotonView view = Join(true);
        Assert.Equal(8000f, GlobalVariables.userBalance);
        Assert.Single(Sent("RPC_LoadGameOthers"));
        Assert.Empty(Sent("RPC_CreatePlayer"));
        // The master sends RPC_CreatePlayer only after the guest reports that it has loaded the
        // scene.
        view.Receive("RPC_LoadedGameScene", bob);
        Assert.Single(Sent("RPC_CreatePlayer"));
        Assert.Equal(new[] { "Ann", "Ann", "Bob", "Bob" }, names.Select(n => n.text));

        Assert.True(betScreen.activeSelf);
        Assert.Equal(new[] { "2000", "4000" }, amounts.Select(a => a.text));
        // About 2 seconds after the bet screen opens, readiness is sent, but the screen stays open
        // until the opponent's RPC_NotifyReady arrives.
        Host.Run(2.1f);
        Assert.Single(Sent("RPC_NotifyReady"));
        Host.Run(3f);
        Assert.True(betScreen.activeSelf);

        view.Receive("RPC_NotifyReady");
        // About 0.6 seconds after both are ready, the bet screen closes and the turn bar opens.
        // The roll button appears only about 3 seconds later.
        Host.Run(0.6f);
        Assert.False(betScreen.activeSelf);
        Assert.True(turn.gameObject.activeSelf);
        Assert.Equal("Your Turn", turn.text);
        Assert.False(Shown(PanelManager.PANEL.BUTTONROLL_MASTER) || Shown(PanelManager.PANEL.BUTTONROLL_GUEST));
        Host.Run(3f);
        Assert.True(Shown(PanelManager.PANEL.BUTTONROLL_MASTER));
        Assert.False(Shown(PanelManager.PANEL.BUTTONROLL_GUEST) || turn.gameObject.activeSelf);
    }

    [Fact]
    public void A_roll_is_sent_and_kept_and_a_lower_second_total_pays_the_pot()
    {
        PhotonView view = Join(true);
        view.Receive("RPC_NotifyReady");
        Host.Run(4f);
        Click(panels[0].GetComponent<UIButton>());
        Assert.False(Shown(PanelManager.PANEL.BUTTONROLL_MASTER));
        // The sent values are face indices: 6 here is the sum of two indices, so the faces are one
        // higher each and total 8, the value in totals.
        object[] faces = Sent("RPC_RollDiceOpponent").Single().parameters;
        Assert.Equal(6, (int)faces[0] + (int)faces[1]);
        Assert.True(GameObject.Find("One" + ((int)faces[0] + 1)) && GameObject.Find("Two" + ((int)faces[1] + 1)));

        // After the roll animation, the total is shown, stored in PlayerPrefs under
        // diceServerResult, and the host dice object is removed.
        Host.Run(4.3f);
        Assert.Equal("8", first.text);
        Assert.Equal(8, PlayerPrefs.GetInt("diceServerResult"));
        Assert.False(GameObject.Find("HostDice"));
        Host.Run(3f);
        Assert.Equal("Opponent's Turn", turn.text);
        Assert.False(Shown(PanelManager.PANEL.BUTTONROLL_MASTER));

        // Indices 0 and 0 mean faces One1 and Two1, a total of 2. This is below the master's 8, so
        // the win panel opens.
        view.Receive("RPC_RollDiceOpponent", 0, 0);
        Assert.True(GameObject.Find("One1") && GameObject.Find("Two1"));
        Host.Run(4.7f);
        Assert.Equal("2", second.text);
        Assert.True(Shown(PanelManager.PANEL.WIN_PANEL));
        // With the default stake, a loss or draw leaves 9950 and a win 10050, so the win pays the
        // pot of 100 on top of the 50 taken.
        Assert.Equal(10050f, GlobalVariables.userBalance);
        Assert.False(GameObject.Find("ClientDice"));
    }

    [Fact]
    public void Guest_rolls_on_its_turn_and_a_draw_rolls_again_without_the_bet_screen()
    {
        PhotonView view = Join(false);
        // A guest reports its loaded scene once, as soon as it joins.
        Assert.Single(Sent("RPC_LoadedGameScene"));
        Assert.Equal(new[] { "Ann", "Ann", "Bob", "Bob" }, names.Select(n => n.text));
        view.Receive("RPC_NotifyReady");
        Host.Run(6f);
        Assert.Equal("Opponent's Turn", turn.text);
        Assert.False(Shown(PanelManager.PANEL.BUTTONROLL_MASTER) || Shown(PanelManager.PANEL.BUTTONROLL_GUEST));

        // Indices 2 and 4 are faces 3 and 5, so the master's total is 8. The guest's own roll from
        // totals is also 8, which makes this round a draw.
        view.Receive("RPC_RollDiceOpponent", 2, 4);
        Assert.True(Host.RunUntil(() => Shown(PanelManager.PANEL.BUTTONROLL_GUEST), 10f));
        Assert.Equal("8", first.text);
        Click(panels[1].GetComponent<UIButton>());
        Host.Run(4.7f);
        Assert.True(Shown(PanelManager.PANEL.DRAW_PANEL));
        Assert.False(Shown(PanelManager.PANEL.WIN_PANEL) || Shown(PanelManager.PANEL.LOSE_PANEL));

        // After a draw, the next round starts again at the turn bar without reopening the bet
        // screen. The stake is not returned, so the balance stays at 9950.
        Host.Run(2.1f);
        Assert.False(Shown(PanelManager.PANEL.DRAW_PANEL) || betScreen.activeSelf);
        Assert.True(turn.gameObject.activeSelf);
        Assert.Equal("Opponent's Turn", turn.text);
        Assert.Single(Sent("RPC_NotifyReady"));
        Assert.Equal(9950f, GlobalVariables.userBalance);
    }

    [Fact]
    public void An_opponent_who_does_not_roll_is_rolled_for_with_the_result_inverted()
    {
        totals = new[] { 10 };
        PhotonView view = Join(true);
        view.Receive("RPC_NotifyReady");
        Host.Run(6f);
        // The master leaves its roll button untouched. About 10 seconds later the button hides
        // without anything being sent.
        Assert.True(Shown(PanelManager.PANEL.BUTTONROLL_MASTER));
        Host.Run(10f);
        Assert.False(Shown(PanelManager.PANEL.BUTTONROLL_MASTER));
        Assert.Empty(Sent("RPC_RollDiceOpponent"));

        // Once the guest's 8 arrives, the client rolls its own 10. The guest's total goes into the
        // first label and its own into the second, and the higher second total opens the lose
        // panel.
        view.Receive("RPC_RollDiceOpponent", 2, 4);
        Assert.True(Host.RunUntil(() => Sent("RPC_RollDiceOpponent").Length == 1, 30f));
        Host.Run(5f);
        Assert.Equal("8", first.text);
        Assert.Equal("10", second.text);
        Assert.True(Shown(PanelManager.PANEL.LOSE_PANEL));
        Assert.Equal(9950f, GlobalVariables.userBalance);
    }

    [Fact]
    public void A_player_left_alone_has_the_opponents_turn_rolled_and_gets_its_own()
    {
        totals = new[] { 9 };
        Join(false);
        // Leaving Bob alone and making him master triggers an automatic roll for the missing
        // opponent. That roll uses totals (9) and is sent once, and then Bob's own roll button
        // appears with user_turn set to 1.
        PhotonNetwork.playerList = new[] { bob };
        PhotonNetwork.isMasterClient = true;
        Assert.True(Host.RunUntil(() => turn.gameObject.activeSelf, 10f));
        Assert.Equal("Opponent's Turn", turn.text);
        Assert.True(Host.RunUntil(() => Shown(PanelManager.PANEL.BUTTONROLL_MASTER), 30f));
        Assert.Equal("9", first.text);
        Assert.Single(Sent("RPC_RollDiceOpponent"));
        Assert.Equal(1, PlayerNetwork.Instance.user_turn);
        // Once shown, the roll button stays visible beyond the 10-second wait seen in the timeout
        // test.
        Host.Run(11f);
        Assert.True(Shown(PanelManager.PANEL.BUTTONROLL_MASTER));
    }

    [Fact]
    public void Rematch_starts_again_when_both_ask_and_needs_the_stake()
    {
        PhotonView view = Join(true);
        PlayerManagement match = PlayerManagement.Instance;
        // A single rematch request only sends RPC_NotifyRematch; the match is rebuilt only when
        // the opponent's request also arrives.
        Object.FindObjectOfType<ResultManager>().OnClickRematch();
        Assert.Single(Sent("RPC_NotifyRematch"));
        Host.Frame();
        Assert.Same(match, PlayerManagement.Instance);

        view.Receive("RPC_NotifyRematch");
        Host.Frame();
        Assert.NotSame(match, PlayerManagement.Instance);
        // The rebuilt match takes a second stake of 50, and the master sends RPC_LoadGameOthers
        // again.
        Assert.Equal(9900f, GlobalVariables.userBalance);
        Assert.Equal(2, Sent("RPC_LoadGameOthers").Length);

        // With a balance of 10, a rematch request opens the insufficient-funds panel and sends no
        // new request, so the count stays at one.
        GlobalVariables.userBalance = 10;
        Object.FindObjectOfType<ResultManager>().OnClickRematch();
        Assert.True(Shown(PanelManager.PANEL.INSUFFICIENT_FUNDS));
        Assert.Single(Sent("RPC_NotifyRematch"));
    }

    [Fact]
    public void Leaving_tells_the_other_side_and_the_final_round_panel_shows_and_resets()
    {
        PhotonView view = Join(false);
        // The opponent's leave message opens the OPPONENT_LEFT panel and marks the opponent as
        // leaving.
        view.Receive("RPC_NotifyLeaveMatch");
        Assert.True(Shown(PanelManager.PANEL.OPPONENT_LEFT));
        Assert.True(PlayerManagement.Instance.IsOpponentLeaving());

        PlayerNetwork.Instance.SetFinalRound();
        Assert.Single(Sent("RPC_SetFinalRound"));
        Assert.True(Shown(PanelManager.PANEL.FINAL_ROUND) && PlayerNetwork.Instance.finalRound);
        PlayerManagement.Instance.ResetFinalRound();
        Assert.False(Shown(PanelManager.PANEL.FINAL_ROUND) || PlayerNetwork.Instance.finalRound);

        // Leaving notifies the other side, leaves the room and loads the lobby scene, while the
        // PlayerNetwork instance still exists afterwards.
        Object.FindObjectOfType<ResultManager>().OnClickLeave();
        Assert.Single(Sent("RPC_NotifyLeaveMatch"));
        Assert.True(PlayerManagement.Instance.LeavingGame);
        Assert.Null(PhotonNetwork.room);
        Assert.Equal("scPhotonLobbyMobile", Scene());
        Assert.True(PlayerNetwork.Instance);
    }

    [Fact]
    public void NGUI_match_rolls_a_networked_die_by_role_and_its_result_moves_the_balance()
    {
        PhotonNetwork.isMasterClient = true;
        Active("PlayerNetwork", typeof(PlayerNetwork));
        GameObject prefab = Host.Prefab("Dice");
        prefab.AddComponent<DiceMovementNetwork>();
        foreach (string die in new[] { "A", "B" })
        {
            Host.Set(prefab.GetComponent<DiceMovementNetwork>(), "dice" + die, Enumerable.Range(1, 6).Select(i => Child(prefab, die + i)).ToArray());
        }
        // The dice prefab is registered under the path the match loads it from, so
        // Master_RollDiceButton can instantiate it.
        Host.prefabs["Prefabs/Dice"] = prefab;
        UILabel real = Label(), play = Label();
        ButtonManager_P2P buttons = Make<ButtonManager_P2P>("Buttons", "lblRealBalance", real, "lblBalance", play);
        PlayerManagementNGUI match = Make<PlayerManagementNGUI>("Match", "masterRollButton", Program.Make("Master"), "guestRollButton", Active("Guest"), "winResultView", Program.Make("Win"), "loseResultView", Program.Make("Lose"), "earnMoneyWin", Label(), "earnMoneyLose", Label(), "buttonManager", buttons);
        Assert.True(match.masterRollButton.activeSelf);
        Assert.False(match.guestRollButton.activeSelf);

        // A guest roll does nothing on the master client, so no dice clone appears.
        match.Guest_RollDiceButton();
        Assert.Null(GameObject.Find("Dice(Clone)"));
        match.Master_RollDiceButton();
        GameObject dice = GameObject.Find("Dice(Clone)");
        Host.Frame();
        // After one frame, exactly two faces of the spawned dice are active. After 3 seconds the
        // clone is gone and the prefab's own faces stay inactive.
        Assert.Equal(2, dice.transform.Cast<Transform>().Count(face => face.gameObject.activeSelf));
        Host.Run(3f);
        Assert.False(dice);
        Assert.DoesNotContain(prefab.transform.Cast<Transform>(), face => face.gameObject.activeSelf);

        // A win adds the amount to the balance and shows it with a plus sign. A lose view with the
        // second flag set shows "0".
        match.ResultView(true, false, "50");
        Assert.True(match.winResultView.activeSelf);
        Assert.Equal("+50", match.earnMoneyWin.text);
        Assert.Equal(10050f, GlobalVariables.userBalance);
        match.ResultView(false, false, "50");
        match.ResultView(false, true, "50");
        Assert.True(match.loseResultView.activeSelf);
        Assert.Equal("0", match.earnMoneyLose.text);
        match.CloseResultView();
        Assert.False(match.winResultView.activeSelf || match.loseResultView.activeSelf);
        Assert.Equal("10000", play.text);
        Assert.True(play.gameObject.activeSelf);
    }

    [Fact]
    public void A_message_opens_the_win_or_lose_panel()
    {
        // Player_P2P reacts to Messenger events by name: "Win" opens the win panel and "Lose"
        // opens the lose panel.
        GameObject go = Program.Make("Player", typeof(Messenger), typeof(Player_P2P));
        Player_P2P player = go.GetComponent<Player_P2P>();
        player.winPanel = Program.Make("Win");
        player.losePanel = Program.Make("Lose");
        go.SetActive(true);
        go.GetComponent<Messenger>().SendMessageEvent("Win");
        Assert.True(player.winPanel.activeSelf);
        Assert.False(player.losePanel.activeSelf);
        go.GetComponent<Messenger>().SendMessageEvent("Lose");
        Assert.True(player.losePanel.activeSelf);
    }
}
