/*
 * One row of the play-count dialog: binds a game's small icon and name, then shows its plays.
 */
using UnityEngine;

public class PlayCountDialogGame : MonoBehaviour
{
    public UnityEngine.UI.Image gameBanner;
    public UnityEngine.UI.Text gameName;
    public UnityEngine.UI.Text gameNameShadow;
    public UnityEngine.UI.Text playCountText;

    private GameInfo associatedGameInfo;

    public void AssociateGameInfo(GameInfo gi)
    {
        this.associatedGameInfo = gi;
        this.gameBanner.sprite = gi.gameIconSmall;
        this.gameName.text = gi.GameName;
        this.gameNameShadow.text = gi.GameName;
        this.UpdatePlayCount();
    }

    public void UpdatePlayCount()
    {
        // The total sums the arcade, training and two-player counts. The "000" format pads to at
        // least three digits, so 7 shows as 007 and 1234 stays 1234, followed by one of three
        // localized labels from Tools.LanguageMux.
        int playCount = PlayerData.Local.GetMinigamePlayCount(PlayStyle.Arcade, this.associatedGameInfo.systemGameName);
        playCount += PlayerData.Local.GetMinigamePlayCount(PlayStyle.Training, this.associatedGameInfo.systemGameName);
        playCount += PlayerData.Local.GetMinigamePlayCount(PlayStyle.TwoPlayers, this.associatedGameInfo.systemGameName);
        this.playCountText.text = playCount.ToString("000") + " " + Tools.LanguageMux("Plays", "ครั้ง", "プレイ");
    }
}
