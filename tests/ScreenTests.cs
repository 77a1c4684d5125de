/*
 * Tests for the dice shop, the settings, label, panel and payout-table screens, and several small
 * UI helpers, all built on World. Each test first sets GlobalVariables or PlayerPrefs, then builds
 * only the components it needs and calls Host.Frame before the first asserts. It then calls public
 * handlers and checks sprites, label texts, active flags, saved prefs and the scene name read
 * through Scene(). State passes between steps only through these statics and prefs, so setting
 * values before a component is activated is part of what each test checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// In these tests the UnlockSettings pref holds the unlock flags as JSON, and the DiceSelection
/// pref holds the chosen dice index. A button whose normalSprite stays null is one the shop treats
/// as locked.
/// </summary>
public class ShopTests : World
{
    // Three shop items, each a DiceForSale with its prices and a ShopButton on a child.
    private static ShopButton[] Shop()
    {
        ShopButton[] buttons = new ShopButton[3];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Item i gets dice type i and its two price labels. The labels are made active so that
            // GameObject.Find, which skips inactive objects, can later show whether the shop hid
            // them.
            Make<DiceForSale>("Item" + i, "diceType", i, "realMoneyLabel", Active("Real" + i, typeof(UILabel)).GetComponent<UILabel>(), "playMoneyLabel", Active("Play" + i, typeof(UILabel)).GetComponent<UILabel>());
            // The button is made as an inactive child and given the same dice type before it is
            // activated, so its start-up code already sees the right diceType.
            buttons[i] = Child(GameObject.Find("Item" + i), "Button" + i, false, typeof(UIButton), typeof(ShopButton)).GetComponent<ShopButton>();
            Host.Set(buttons[i], "diceType", i);
            buttons[i].gameObject.SetActive(true);
        }
        Host.Frame();
        return buttons;
    }

    private static string[] Sprites(ShopButton[] buttons)
    {
        return buttons.Select(b => b.GetComponent<UIButton>().normalSprite).ToArray();
    }

    [Fact]
    public void Saved_unlocks_and_choice_show_and_choosing_an_unlocked_dice_saves_it()
    {
        // Dice 0 and 1 are unlocked, dice 2 to 4 are locked, and dice 1 is saved as the chosen
        // one.
        PlayerPrefs.SetString("UnlockSettings", "{\"unlocked\":[true,true,false,false,false]}");
        PlayerPrefs.SetInt("DiceSelection", 1);
        ShopButton[] buttons = Shop();
        // The unlocked but unchosen item shows use, the chosen one shows selected, and locked item
        // 2 has no sprite.
        Assert.Equal(new[] { "use", "selected", null }, Sprites(buttons));
        // Unlocked items hide their price labels, so Find returns null for both and the || is
        // false.
        Assert.False(GameObject.Find("Real0") || GameObject.Find("Play1"));
        // Locked item 2 keeps both prices visible: 150 in real money and 600 in play money.
        Assert.Equal(new[] { "150", "600" }, new[] { GameObject.Find("Real2").GetComponent<UILabel>().text, GameObject.Find("Play2").GetComponent<UILabel>().text });

        // Choosing unlocked dice 0 swaps the two sprites, saves index 0 and sets the global dice
        // type to DEFAULT.
        Click(buttons[0]);
        Assert.Equal(new[] { "selected", "use", null }, Sprites(buttons));
        Assert.Equal(0, PlayerPrefs.GetInt("DiceSelection", -1));
        Assert.Equal(GlobalVariables.DICE_TYPE.DEFAULT, GlobalVariables.diceType);
        // Clicking locked item 2 leaves the sprites as they were.
        Click(buttons[2]);
        Assert.Equal(new[] { "selected", "use", null }, Sprites(buttons));
    }

    [Fact]
    public void A_new_install_opens_with_every_dice_locked_and_the_default_selected()
    {
        // With no prefs set, item 0 shows selected, items 1 and 2 have no sprite, and the price
        // labels of items 0 and 1 stay visible.
        ShopButton[] buttons = Shop();
        Assert.Equal(new[] { "selected", null, null }, Sprites(buttons));
        Assert.True(GameObject.Find("Real0") && GameObject.Find("Play1"));
        // Clicking locked item 1 changes nothing and writes no DiceSelection, so the read falls
        // back to -1.
        Click(buttons[1]);
        Assert.Equal(new[] { "selected", null, null }, Sprites(buttons));
        Assert.Equal(-1, PlayerPrefs.GetInt("DiceSelection", -1));
    }

    [Fact]
    public void The_saved_dice_colour_goes_on_the_die()
    {
        // There are five colour materials. The die starts with colour 0 in material slot 0 and a
        // face material in slot 1.
        Material[] colours = Enumerable.Range(0, 5).Select(i => new Material { name = "Colour" + i }).ToArray();
        Material face = new Material { name = "Face" };
        GameObject die = Program.Make("Die", typeof(MeshRenderer));
        die.GetComponent<MeshRenderer>().materials = new[] { colours[0], face };
        die.AddComponent<DiceSelection>();
        Host.Set(die.GetComponent<DiceSelection>(), "materials", colours);
        // The saved index 3 is set before the die is activated, so DiceSelection reads it on
        // start.
        PlayerPrefs.SetInt("DiceSelection", 3);
        die.SetActive(true);
        Host.Frame();
        // Only slot 0 is replaced, by colours[3], while the face stays in slot 1; index 3 also
        // sets the dice type to GREEN.
        Assert.Equal(new[] { colours[3], face }, die.GetComponent<MeshRenderer>().materials);
        Assert.Equal(GlobalVariables.DICE_TYPE.GREEN, GlobalVariables.diceType);
    }
}

public class ScreenTests : World
{
    [Fact]
    public void Settings_show_the_balance_toggle_sound_and_music_and_leave()
    {
        // In real-money mode with a balance of 500, the real-balance label is shown with the text
        // 500.
        GlobalVariables.isRealMoney = true;
        GlobalVariables.userRealBalance = 500;
        UILabel real = Label(), play = Label();
        UISprite sound = Active("Sound", typeof(UISprite)).GetComponent<UISprite>(), music = Active("Music", typeof(UISprite)).GetComponent<UISprite>();
        // Sound starts as On, while music has no sprite name set.
        sound.spriteName = "On";
        SettingButtonManager settings = Make<SettingButtonManager>("Settings", "lblRealBalance", real, "lblBalance", play, "btnSound", sound.gameObject.AddComponent<UIButton>(), "sprSound", sound, "btnMusic", music.gameObject.AddComponent<UIButton>(), "sprMusic", music);
        Host.Frame();
        Assert.True(real.gameObject.activeSelf);
        Assert.Equal("500", real.text);

        settings.SoundButtonClicked();
        settings.MusicButtonClicked();
        // One click each turns sound from On to Off and music to On, and each button's
        // normalSprite follows its sprite.
        Assert.Equal(new[] { "Off", "Off", "On", "On" }, new[] { sound.spriteName, settings.btnSound.normalSprite, music.spriteName, settings.btnMusic.normalSprite });
        settings.SoundButtonClicked();
        Assert.Equal("On", sound.spriteName);

        settings.LogOutButtonClicked();
        Assert.Equal("scPhotonLogin", Scene());
        // A fresh manager with only the balance labels set receives an Escape press on Android;
        // the test expects Scene() to read scPhotonLogin and then scLobby.
        settings = Make<SettingButtonManager>("Settings", "lblRealBalance", real, "lblBalance", play);
        Host.platform = RuntimePlatform.Android;
        Host.Press(KeyCode.Escape);
        Assert.Equal("scPhotonLogin", Scene());
        Assert.Equal("scLobby", Scene());
    }

    [Fact]
    public void Labels_show_the_user_name_and_either_balance()
    {
        // Property 0 shows the user name, 1 the real balance and 2 the play balance, which reads
        // 10000 because this test sets no play balance.
        GlobalVariables.userName = "Ann";
        GlobalVariables.userRealBalance = 7;
        UILabel[] texts = { Label(), Label(), Label() };
        SetLabel[] labels = Enumerable.Range(0, 3).Select(i => Make<SetLabel>("Label" + i, "property", i, "label", texts[i])).ToArray();
        Host.Frame();
        Assert.Equal(new[] { "Ann", "7", "10000" }, texts.Select(t => t.text));

        // SetValue reads the play balance again and prints 12.5 as is.
        GlobalVariables.userBalance = 12.5f;
        labels[2].SetValue();
        Assert.Equal("12.5", texts[2].text);
    }

    [Fact]
    public void Panels_show_hide_warn_when_unset_and_time_the_search()
    {
        // Panels is indexed by the PANEL enum. Only WIN_PANEL and SEARCHING_FOR_PLAYERS get
        // objects, and the asserts below read them at slots 2 and 5.
        GameObject[] panels = new GameObject[10];
        panels[(int)PanelManager.PANEL.WIN_PANEL] = Program.Make("Win");
        panels[(int)PanelManager.PANEL.SEARCHING_FOR_PLAYERS] = Program.Make("Searching");
        PanelManager manager = Make<PanelManager>("Panels", "Panels", panels);

        manager.SetActivePanel(PanelManager.PANEL.WIN_PANEL, true);
        Assert.True(panels[2].activeSelf);
        manager.SetActivePanel(PanelManager.PANEL.WIN_PANEL, false);
        Assert.False(panels[2].activeSelf);
        // An unset slot logs a warning naming the panel, and the call returns normally.
        manager.SetActivePanel(PanelManager.PANEL.LOSE_PANEL, true);
        Assert.Contains("Warning: Panel LOSE_PANEL is not set", Host.log);

        // DisplayTimer shows the panel and sets searchingP2P for 2 seconds: both still hold after
        // 1.9, and both are off after 0.2 more.
        manager.DisplayTimer(PanelManager.PANEL.SEARCHING_FOR_PLAYERS, 2f);
        Assert.True(panels[5].activeSelf && GlobalVariables.searchingP2P);
        Host.Run(1.9f);
        Assert.True(GlobalVariables.searchingP2P);
        Host.Run(0.2f);
        Assert.False(panels[5].activeSelf || GlobalVariables.searchingP2P);
    }

    [Fact]
    public void Payout_tables_are_kept_in_one_instance_across_scenes()
    {
        NumbersServer first = Active("NumberFromServer", typeof(NumbersServer)).GetComponent<NumbersServer>();
        // The next scene makes its own NumbersServer, which must not survive next to the first
        // one.
        Host.scenes["scNext"] = () => Active("NumberFromServer", typeof(NumbersServer));
        UnityEngine.SceneManagement.SceneManager.LoadScene("scNext");
        Host.Frame();
        Assert.Equal(new[] { first }, Object.FindObjectsOfType<NumbersServer>());
        // The kept instance holds tables of 3 doubles, 11 lucky, 16 trio and 2 under/over entries.
        Assert.Equal(new[] { 3, 11, 16, 2 }, new[] { first.valueDoubles.Count, first.valueLucky.Count, first.valueTrio.Count, first.valueUnderOver.Count });
        Assert.Equal(new[] { 9, 9, 1 }, first.valueDoubles);
        Assert.Equal(6, first.valueLucky[5]);
    }
}

public class HelperTests : World
{
    [Fact]
    public void Enabling_resets_the_object_tweens_or_plays_its_play_tween()
    {
        // Here the tweeners sit on the object itself. TweenScale starts at factor 1, and enabling
        // the object puts every tweener back to 0.
        GameObject panel = Program.Make("Panel", typeof(TweenPosition), typeof(TweenScale), typeof(PlayTweenOnEnable));
        panel.GetComponent<TweenScale>().tweenFactor = 1f;
        panel.SetActive(true);
        Assert.All(panel.GetComponents<UITweener>(), t => Assert.Equal(0f, t.tweenFactor));

        // With a UIPlayTween present, enabling plays the tween on its target, whose factor is
        // already 1 with no frame run.
        GameObject target = Active("Target", typeof(TweenScale));
        GameObject button = Program.Make("Button", typeof(UIPlayTween), typeof(PlayTweenOnEnable));
        button.GetComponent<UIPlayTween>().tweenTarget = target;
        button.SetActive(true);
        Assert.Equal(1f, target.GetComponent<TweenScale>().tweenFactor);
    }

    [Fact]
    public void Tween_start_slides_thirty_units_around_the_platform_position()
    {
        TweenPosition enter = Active("Enter", typeof(TweenPosition)).GetComponent<TweenPosition>(), exit = Active("Exit", typeof(TweenPosition)).GetComponent<TweenPosition>();
        // With the mobile start (5,100), enter slides from y 130 to 100 and exit from 100 to 70,
        // 30 units each, and exit ends at the start's x of 5.
        Make<SetTweenStart>("Start", "tweenEnter", enter, "tweenExit", exit, "webStartPos", new Vector3(0, 10, 0), "mobileStartPos", new Vector3(5, 100, 0));
        Host.Frame();
        Assert.Equal(new[] { 130f, 100f, 100f, 70f, 5f }, new[] { enter.from.y, enter.to.y, exit.from.y, exit.to.y, exit.to.x });

        // With isMobile off, only the web start (y 10) is given and used: enter goes from 40 to 10
        // and exit from 10 to -20.
        GlobalVariables.isMobile = false;
        Make<SetTweenStart>("Start", "tweenEnter", enter, "tweenExit", exit, "webStartPos", new Vector3(0, 10, 0));
        Host.Frame();
        Assert.Equal(new[] { 40f, 10f, 10f, -20f }, new[] { enter.from.y, enter.to.y, exit.from.y, exit.to.y });
    }

    [Fact]
    public void Mobile_start_position_moves_the_clip_region_or_transform_and_resizes_widgets()
    {
        // With the default setting, startValue (3,4) becomes the clip region's x and y.
        UIPanel panel = Program.Make("Panel", typeof(UIPanel), typeof(MobileStartPosition)).GetComponent<UIPanel>();
        Host.Set(panel.GetComponent<MobileStartPosition>(), "startValue", new Vector2(3, 4));
        panel.gameObject.SetActive(true);
        // With overrideTransformPosition set, (7,8) moves the transform instead, and the clip
        // region's x stays 0.
        GameObject moved = Program.Make("Moved", typeof(UIPanel), typeof(MobileStartPosition));
        Host.Set(moved.GetComponent<MobileStartPosition>(), "startValue", new Vector2(7, 8));
        Host.Set(moved.GetComponent<MobileStartPosition>(), "overrideTransformPosition", true);
        moved.SetActive(true);
        // Setting 1 uses startValue as a size: the label becomes 300 by 60, and so do the clip
        // region's z and w.
        GameObject sized = Program.Make("Sized", typeof(UILabel), typeof(UIPanel), typeof(MobileStartPosition));
        Host.Set(sized.GetComponent<MobileStartPosition>(), "setting", 1);
        Host.Set(sized.GetComponent<MobileStartPosition>(), "startValue", new Vector2(300, 60));
        sized.SetActive(true);
        Host.Frame();

        Assert.Equal(new[] { 3f, 4f }, new[] { panel.baseClipRegion.x, panel.baseClipRegion.y });
        Assert.Equal(new[] { 7f, 8f, 0f }, new[] { moved.transform.localPosition.x, moved.transform.localPosition.y, moved.GetComponent<UIPanel>().baseClipRegion.x });
        Assert.Equal(new[] { 300, 60 }, new[] { sized.GetComponent<UILabel>().width, sized.GetComponent<UILabel>().height });
        Assert.Equal(new[] { 300f, 60f }, new[] { sized.GetComponent<UIPanel>().baseClipRegion.z, sized.GetComponent<UIPanel>().baseClipRegion.w });
    }

    [Fact]
    public void Resolution_widens_the_camera_only_on_very_tall_screens()
    {
        // At the starting screen size the orthographic size is 5.
        Camera camera = Active("Camera", typeof(Camera)).GetComponent<Camera>();
        Active("Resolution", typeof(SetResolution));
        Host.Frame();
        Assert.Equal(5f, camera.orthographicSize);

        // A 720 by 1600 screen, about 2.22 times taller than wide, sets the orthographic size to
        // 1.22.
        Screen.width = 720;
        Screen.height = 1600;
        Active("Resolution", typeof(SetResolution));
        Host.Frame();
        Assert.Equal(1.22f, camera.orthographicSize);
    }

    [Fact]
    public void Buttons_grey_out_or_hide_and_the_animation_test_replays_and_leaves()
    {
        DeactivateButton button = Active("Button", typeof(UIButton), typeof(DeactivateButton)).GetComponent<DeactivateButton>();
        // Deactivate only disables the button, while DeactivateGameObject hides the whole object.
        button.Deactivate();
        Assert.False(button.GetComponent<UIButton>().isEnabled);
        Assert.True(button.gameObject.activeSelf);
        button.DeactivateGameObject();
        Assert.False(button.gameObject.activeSelf);

        Animation die = Active("Die", typeof(Animation)).GetComponent<Animation>();
        DiceAnimationTest test = Make<DiceAnimationTest>("Test", "animDice", die);
        // AgainButton plays the die animation, which has stopped within 1.1 seconds.
        // BackButtonClicked then loads scTitle.
        test.AgainButton();
        Assert.True(die.isPlaying);
        Host.Run(1.1f);
        Assert.False(die.isPlaying);
        test.BackButtonClicked();
        Assert.Equal("scTitle", Scene());
    }
}
