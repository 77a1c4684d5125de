/// <summary>
/// Five unlocked flags, indexed by dice type, stored as JSON by ShopButton.
/// </summary>
[System.Serializable]
public class UnlockedDiceSettings {
    public bool[] unlocked = new bool[5];
}
