using UnityEngine;

/// <summary>
/// The round's score, the coin purse and the player's settings, shared by every script.
/// Only coinCount is saved: Write_Achievement_Data stores it and Read_Achievement_Data, called
/// when the game loads, brings it back.
/// </summary>
public static class GameData
{
    public static int currentScore;
    public static int coinCount;

    public static bool isSound = true;
    public static bool isMusic = true;

    /// <summary>
    /// 0: a picked coin flies to the counter and counts when it lands; 1: it counts at once and
    /// shows a "+1" where it was picked.
    /// </summary>
    public static int Set_TrailEffect = 0;

    public static void Write_Achievement_Data()
    {
        PlayerPrefs.SetInt("coinCount", coinCount);
    }

    public static void Read_Achievement_Data()
    {
        coinCount = PlayerPrefs.GetInt("coinCount", 0);
    }
}
