/*
 * Fills three labels with rich-text records for one game set, using inline [RRGGBB] color tags: a
 * colored set header, a "Game" column with one name per line, and a "1P/2P" column. Dismiss only
 * disables the three labels, and the next Display overwrites their text.
 */
using UnityEngine;
using System.Collections.Generic;

public class SRRecords : SingletonMonobehaviour<SRRecords> 
{
    const string headerColor = "FFDD77";
    const string setHeaderColor = "FF8888";

    public UILabel setHeaderLabel;
	
    public UILabel gameNamesLabel;
    public UILabel playCountsLabel;

    public void Display(int setNumber)
    {
        List<GameInfo> setInfo = GameInfoList.Instance.GetSetInfo(setNumber);

        string setHeader = string.Empty;
        string setGames = "[" + headerColor + "]";
        string setRecords = "[" + headerColor + "]1P/2P[FFFFFF]\r\n\r\n";

        setHeader += "[" + setHeaderColor + "]";

        // Example: English with set 2 gives header "[FF8888]Set 2". For a language that no case
        // matches, the header holds only the color tag and the game column has no heading word.
        switch (SettingsManager.language)
        {
            case LanguageOption.English:
                setHeader += "Set " + setNumber;
                setGames += "Game";
                break;
            case LanguageOption.Thai:
                setHeader += "เซต " + setNumber;
                setGames += "เกม";
                break;
            case LanguageOption.Japanese:
                setHeader += "セット " + setNumber;
                setGames += "ゲーム";
                break;
        }

        // The tag switches back to white for the names, and the blank line separates the heading
        // from the list.
        setGames += "[FFFFFF]\r\n\r\n";

        foreach (GameInfo gInfo in setInfo)
        {
            switch (SettingsManager.language)
            {
                case LanguageOption.English:
                    setGames += gInfo.englishGameName;
                    break;
                case LanguageOption.Thai:
                    setGames += gInfo.thaiGameName;
                    break;
                // The Japanese layout reuses the English game names; only the headings are
                // translated.
                case LanguageOption.Japanese:
                    setGames += gInfo.englishGameName;
                    break;
            }
            setGames += "\r\n";
        }

        setHeaderLabel.text = setHeader;
        gameNamesLabel.text = setGames;
        // This column only ever receives its heading; no per-game lines are added to it.
        playCountsLabel.text = setRecords;

        setHeaderLabel.enabled = true;
        gameNamesLabel.enabled = true;
        playCountsLabel.enabled = true;
    }

    public void Dismiss()
    {
        setHeaderLabel.enabled = false;
        gameNamesLabel.enabled = false;
        playCountsLabel.enabled = false;
    }
}
