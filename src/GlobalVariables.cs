/// <summary>
/// State shared by every screen: the user, both balances, and each game's target, payout and bet.
/// Each target starts in step with its payout in NumbersServer's tables, and each bet at its
/// screen's minimum.
/// </summary>
public static class GlobalVariables
{
    // The shop's dice colours, in the order of DiceSelection's materials.
    public enum DICE_TYPE
    {
        DEFAULT,
        ICE_BLUE,
        YELLOW,
        GREEN,
        BROWN,
    }

    public static string userName = "Guest";
    public static int userRealBalance = 0;
    public static float userBalance = 10000;

    public static bool isRealMoney = false;
    public static bool isMobile = true;
    public static bool isAuto = false;
    public static bool searchingP2P = false;

    public static int autoplayNum = 0;
    public static int StageNum = 0;

    public static DICE_TYPE diceType = DICE_TYPE.DEFAULT;

    // Lucky Dice: a total from 2 to 12; payout valueLucky[diceNumber - 2].
    public static int diceNumber = 7;
    public static int payoutValue = 6;
    public static int betAmount = 50;

    // Trio: a total from 3 to 18; payout valueTrio[diceNumber_Trio - 3].
    public static int diceNumber_Trio = 10;
    public static float payoutValue_Trio = 8;
    public static int betAmount_Trio = 20;
    public static int Trio_MAX_BETAMOUNT = 1000;

    // Doubles: 0 is under seven, payout valueDoubles[0].
    public static int diceNumber_Doubles = 0;
    public static int puyoutValue_Doubles = 9;
    public static int betAmount_Doubles = 50;
    public static int Double_MAX_BETAMOUNT = 2000;

    // Under/Over: 0 is over, payout valueUnderOver[0].
    public static int diceNumber_UnderOver = 0;
    public static int payoutValue_UnderOver = 2;
    public static int betAmount_UnderOver = 50;
    public static int UnderOver_MAX_BETAMOUNT = 5000;

    // The two-player stake: the bet chosen on the P2P screen.
    public static int betAmount_P2P { get { return betAmount_Doubles; } }
}
