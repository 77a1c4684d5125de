/*
 * Steps a carousel selection left or right through either the main menu or the game list,
 * depending on the lobby flag, and centers the attached UICenterOnChild on the matching child.
 * Each click first moves the index by one, then CenterSelection wraps it back into range and
 * centers. The indices are static, so the choice outlives this component and other classes can
 * read it, such as the scene loader that reads gameIndex.
 */
using UnityEngine;

public class LobbySelection : MonoBehaviour
{
    public enum MENU_SELECT
    {
        INVALID_SELECTION = -1,

        GAMES,
        SHOP,
        SETTINGS,

        MAX_MENU_SETTINGS,
    }

    public enum GAME_SELECT
    {
        INVALID_SELECTION = -1,

        DOUBLES,
        LUCKY,
        TRIO,
        UNDER_OVER,
        P2P,

        MAX_GAME_SETTINGS,
    }

    /// <summary>
    /// Static, so every LobbySelection shares these values and they persist across scene loads.
    /// </summary>
    public static MENU_SELECT menuIndex = MENU_SELECT.GAMES;
    public static GAME_SELECT gameIndex = GAME_SELECT.DOUBLES;

    public MENU_SELECT Index
    {
        get { return menuIndex; }
    }

    [SerializeField]
    GameObject leftButton;
    [SerializeField]
    GameObject rightButton;

    [SerializeField]
    Transform[] menuItems;

    public static Transform focusItem;

    UICenterOnChild selector;

    [SerializeField]
    bool lobby = true;

    // Use this for initialization
    void Start()
    {
        // Set once to the first item and not changed when the selection moves.
        focusItem = menuItems[0];
        selector = GetComponent<UICenterOnChild>();
        CenterAtStart();
    }

    private void CenterAtStart()
    {
        // A very stiff spring makes the first centering snap into place almost at once. Restoring
        // 8 afterwards makes later clicks glide.
        selector.springStrength = 1000;
        CenterSelection();
        selector.springStrength = 8;
    }

    /// <summary>
    /// Wraps one step past either end. For example, Left from GAMES gives -1, which becomes
    /// SETTINGS, and Right from SETTINGS gives 3 (MAX_MENU_SETTINGS), which becomes GAMES. This
    /// relies on the index moving by exactly one between checks.
    /// </summary>
    private void CheckValidIndex()
    {
        if (menuIndex == MENU_SELECT.INVALID_SELECTION)
        {
            menuIndex = MENU_SELECT.SETTINGS;
        }
        else if (menuIndex == MENU_SELECT.MAX_MENU_SETTINGS)
        {
            menuIndex = MENU_SELECT.GAMES;
        }

        if(gameIndex == GAME_SELECT.INVALID_SELECTION)
        {
            gameIndex = GAME_SELECT.P2P;
        }
        else if(gameIndex == GAME_SELECT.MAX_GAME_SETTINGS)
        {
            gameIndex = GAME_SELECT.DOUBLES;
        }
    }


    public void OnClick_Left()
    {
        DecrementSelection();
        CenterSelection();
    }

    public void OnClick_Right()
    {
        IncrementSelection();
        CenterSelection();
    }


    private void CenterSelection()
    {
        CheckValidIndex();

        if (lobby)
        {
            // menuItems must be ordered like the enum in use and hold an entry for each valid
            // value.
            selector.CenterOn(menuItems[(int)menuIndex]);
        }
        else
        {
            selector.CenterOn(menuItems[(int)gameIndex]);
        }
    }

    private void IncrementSelection()
    {
        if (lobby)
        {
            menuIndex += 1;
        }
        else
        {
            gameIndex += 1;
        }
    }

    private void DecrementSelection()
    {
        if (lobby)
        {
            menuIndex -= 1;
        }
        else
        {
            gameIndex -= 1;
        }
    }


}
