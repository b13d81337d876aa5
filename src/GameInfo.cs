/*
 * Serializable description of one minigame: names in three languages, challenge text, music,
 * colors, icons, set and number, availability, score history, achievement id and tutorial colors.
 * The copy constructor duplicates an entry, giving it its own challengeText. GameName returns the
 * name for the current language, or a fixed "Random" label for the random banner entry that
 * GetRandomGameInfo builds.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store and edit these public fields, for example in the inspector.
/// </summary>
[Serializable]
public class GameInfo
{
    public string systemGameName;
    public string englishGameName;
    public string thaiGameName;
    public string japaneseGameName;
    /// <summary>
    /// Both constructors set this, so it is not null after construction.
    /// </summary>
    public StringLocalized challengeText;
    public MusicType gameMusic;
    public Color primaryColor;
    public Color secondaryColor;
    public Color tertiaryColor;
    public Sprite gameIcon;
    public Sprite gameIconSmall;
    public int gameSet;
    public int gameNumber;
    public bool isAvailable;
    public int p1ScoreHistory;
    public int p2ScoreHistory;
    public int winner;
    /// <summary>
    /// GameCenter passes this id to Social.ReportProgress when the challenge is cleared.
    /// </summary>
    public string googlePlayChallenge;
    public bool isRandomBanner;
    /// <summary>
    /// The four tutorial colors start as black until set, unlike the other colors, which start as
    /// default(Color).
    /// </summary>
    public Color tutorialSmallBarColor = Color.black;
    public Color tutorialBg = Color.black;
    public Color tutorialStripColor = Color.black;
    public Color tutorialHighlightColor = Color.black;

    public GameInfo()
    {
        // The field initializers for the tutorial colors run before this body.
        challengeText = new StringLocalized();
    }

    /// <summary>
    /// Copies entries field by field from cloneBase.
    /// </summary>
    public GameInfo(GameInfo cloneBase)
    {
        systemGameName = cloneBase.systemGameName;
        englishGameName = cloneBase.englishGameName;
        thaiGameName = cloneBase.thaiGameName;
        japaneseGameName = cloneBase.japaneseGameName;
        // challengeText gets its own StringLocalized built from the source, so editing one copy's
        // text leaves the other unchanged; sprites and strings assigned below are shared
        // references.
        challengeText = new StringLocalized(cloneBase.challengeText);
        gameIcon = cloneBase.gameIcon;
        gameIconSmall = cloneBase.gameIconSmall;
        gameSet = cloneBase.gameSet;
        gameNumber = cloneBase.gameNumber;
        isAvailable = cloneBase.isAvailable;
        p1ScoreHistory = cloneBase.p1ScoreHistory;
        p2ScoreHistory = cloneBase.p2ScoreHistory;
        primaryColor = cloneBase.primaryColor;
        secondaryColor = cloneBase.secondaryColor;
        tertiaryColor = cloneBase.tertiaryColor;
        tutorialSmallBarColor = cloneBase.tutorialSmallBarColor;
        tutorialBg = cloneBase.tutorialBg;
        tutorialStripColor = cloneBase.tutorialStripColor;
        tutorialHighlightColor = cloneBase.tutorialHighlightColor;
        gameMusic = cloneBase.gameMusic;
        googlePlayChallenge = cloneBase.googlePlayChallenge;
    }

    public string GameName
    {
        get
        {
            // Random banners return a fixed label for the three known languages; any other
            // language value falls through to the regular name switch below.
            if (isRandomBanner)
            {
                switch (SettingsManager.language)
                {
                    case LanguageOption.English:
                        return "Random !";
                    case LanguageOption.Thai:
                        return "เล่นแบบสุ่ม !";
                    case LanguageOption.Japanese:
                        return "ランダム !";
                }
            }
            switch (SettingsManager.language)
            {
                case LanguageOption.English:
                    return englishGameName;
                case LanguageOption.Thai:
                    return thaiGameName;
                case LanguageOption.Japanese:
                    return japaneseGameName;
                // Any language value not listed falls back to the English name.
                default:
                    return englishGameName;
            }
        }
    }

    /// <summary>
    /// Sets only these four fields; challengeText is an empty StringLocalized from the default
    /// constructor, and the names and colors keep their defaults.
    /// </summary>
    public static GameInfo GetRandomGameInfo(Sprite sprite)
    {
        return new GameInfo
        {
            isRandomBanner = true,
            systemGameName = "Random",
            isAvailable = true,
            gameIcon = sprite
        };
    }
}
