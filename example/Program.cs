using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part as Unity would. It makes the game carousel, steps right to
/// LUCKY, presses Play, makes scLuckyDiceMobile's objects when that scene loads, presses Roll and
/// runs frames until the round ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string loaded = null;
        Host.scenes["scLuckyDiceMobile"] = BuildRound<SelectionPopupLuckyDice, Player_LuckyDice, DiceValues_LuckyDice>;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.name;

        GameObject carousel = Make("Carousel", typeof(UICenterOnChild), typeof(LobbySelection), typeof(MobileSceneSelect));
        Transform[] items = new Transform[5];
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = Make(((LobbySelection.GAME_SELECT)i).ToString()).transform;
            items[i].SetParent(carousel.transform);
            items[i].gameObject.SetActive(true);
        }
        Host.Set(carousel.GetComponent<LobbySelection>(), "menuItems", items);
        Host.Set(carousel.GetComponent<LobbySelection>(), "lobby", false);
        carousel.SetActive(true);
        Host.Frame();

        carousel.GetComponent<LobbySelection>().OnClick_Right();
        Console.WriteLine("Centred game: " + carousel.GetComponent<UICenterOnChild>().centeredObject.name);

        carousel.GetComponent<MobileSceneSelect>().OnClick_Play();
        Host.Frame();
        Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);

        loaded = null;
        GameObject.Find("ButtonManager").GetComponent<SelectionPopupLuckyDice>().RollButtonClicked();
        Player_LuckyDice player = UnityEngine.Object.FindObjectOfType<Player_LuckyDice>();
        Host.Frame();
        Console.WriteLine("Faces: " + (Array.FindIndex(player.diceA, f => f.activeSelf) + 1) + " and " + (Array.FindIndex(player.diceB, f => f.activeSelf) + 1));
        Console.WriteLine("Total: " + player.winlblDice.text + ", target: " + GlobalVariables.diceNumber);

        GameObject winPanel = player.winPanel;
        Host.RunUntil(() => winPanel.activeSelf || loaded != null);
        Console.WriteLine(winPanel.activeSelf ? "Win: " + player.winMoney.text : "Lose");
        Console.WriteLine("Balance: " + GlobalVariables.userBalance);
        Console.WriteLine("Next scene: " + (loaded ?? "none, the win panel stays"));
    }

    /// <summary>
    /// An inactive object with these components, as a scene holds it before it is activated.
    /// </summary>
    public static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    /// <summary>
    /// The objects of a solo round's scene (Doubles or Lucky Dice): the payout tables, the prepared
    /// totals, the settling component, the selection popup on "ButtonManager" with its buttons and
    /// panels, and the player with its two animated dice of six faces and its win panel. The dice
    /// and the player stay inactive until Roll.
    /// </summary>
    public static void BuildRound<TPopup, TPlayer, TValues>() where TPopup : MonoBehaviour where TPlayer : MonoBehaviour where TValues : MonoBehaviour
    {
        GameObject[] active =
        {
            Make("NumberFromServer", typeof(NumbersServer)),
            Make("Random", typeof(RandomNumber)),
            Make("DiceInfo", typeof(TValues)),
            Make("ButtonSpeed", typeof(UIButton)),
            Make("speedBackground", typeof(UISprite)),
            Make("Pivot", typeof(BoxCollider)),
            Make("ButtonManager", typeof(TPopup)),
        };
        GameObject dice = Make("Dice");
        GameObject player = Make("PlayerManager", typeof(TPlayer));

        TPopup popup = active[6].GetComponent<TPopup>();
        Host.Set(popup, "playerManager", player);
        Host.Set(popup, "diceObject", dice);
        foreach (string panel in new[] { "panelAutoRoll", "btnStopAuto", "panelBlock", "panelBlockforPlay" })
        {
            Host.Set(popup, panel, Make(panel));
        }
        if (typeof(TPopup).GetField("objPivot") != null)
        {
            Host.Set(popup, "objPivot", active[5]);
        }

        TPlayer round = player.GetComponent<TPlayer>();
        foreach (string die in new[] { "A", "B" })
        {
            GameObject body = Make("Die" + die, typeof(Animation));
            body.transform.SetParent(dice.transform);
            body.SetActive(true);
            Animation animation = body.GetComponent<Animation>();
            animation.clip = "CINEMA_4D_Main";
            animation["CINEMA_4D_Main"].length = 2.0f;

            GameObject[] faces = new GameObject[6];
            for (int i = 0; i < faces.Length; i++)
            {
                faces[i] = Make("Face" + (i + 1));
                faces[i].transform.SetParent(body.transform);
            }
            Host.Set(round, "dice" + die, faces);
            Host.Set(round, die == "A" ? "diceAnim_first" : "diceAnim_second", animation);
        }
        Host.Set(round, "winPanel", Make("WinPanel"));
        Host.Set(round, "winlblDice", Make("LabelDice", typeof(UILabel)).GetComponent<UILabel>());
        Host.Set(round, "winMoney", Make("LabelMoney", typeof(UILabel)).GetComponent<UILabel>());

        foreach (GameObject go in active)
        {
            go.SetActive(true);
        }
    }
}
