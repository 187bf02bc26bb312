using UnityEngine;

/// <summary>
/// Access to the platform leaderboards.
/// </summary>
public class GameCenterHandler {

    public static void showLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
}
