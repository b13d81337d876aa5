/*
 * Holds match state in static fields shared across scenes: the AI flags, both players' match
 * scores, and the ordered list of minigames played, whose last entry is the current game.
 * BeginMatch clears that state, sizes the per-set list from the GameInfoList resource and picks
 * the next scene; games are then added with RegisterRandomGame or RegisterCustomGame, scored with
 * RecordScoreOfLastGame and counted with IncreasePlayCountOfLastGame. CurrentGame returns null and
 * RoundsPlayed 0 while the list is null or empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MatchManager {
	static int p1MatchScore = 0;
	static int p2MatchScore;
	static bool doubleScore;
	static List<GameInfo> gamesPlayed;

	public static bool isAi;
	public static bool isHardAi;
    public static bool isProAi;
    public static bool isRematched;
	
	public static DifficultyLevel DifficultyLevel
	{
		get
		{
			// Checked in order, so Pro wins over Hard and Hard over plain AI; no AI flag means a
			// two-player duel.
			if (isProAi) return global::DifficultyLevel.Pro;
			if (isHardAi) return global::DifficultyLevel.Hard;
			if (isAi) return global::DifficultyLevel.Normal;
			return global::DifficultyLevel.Duel;
		}
	}

	public static bool DoubleScore {
		get {
			return doubleScore;
		}
		set {
			doubleScore = value;
		}
	}

	public static int RoundsPlayed
	{
		get
		{
			if (gamesPlayed != null) return gamesPlayed.Count;
			return 0;
		}
	}

	public static int P1MatchScore
	{
		get
		{
			return p1MatchScore;
		}
		set
		{
			p1MatchScore = value;
		}
	}

	public static int P2MatchScore
	{
		get
		{
			return p2MatchScore;
		}
		set
		{
			p2MatchScore = value;
		}
	}

	public static GameInfo CurrentGame
	{
		get
		{
			if (gamesPlayed != null && gamesPlayed.Count > 0)
			{
				return gamesPlayed[gamesPlayed.Count - 1];
			}
			return null;
		}
	}

	static List<int> memGameCenterSet;
	static int memCurrentSet;
	
	public static List<int> MemGameCenterSet
	{
		get { return memGameCenterSet; }
		set { memGameCenterSet = value; }
	}

	public static int MemCurrentSet
	{
		get { return memCurrentSet; }
		set { memCurrentSet = value; }
	}

	public static void BeginMatch(bool ai = false)
	{
		isAi = ai;
		gamesPlayed = new List<GameInfo>();
		ResetMatch();
		
		if (MusicPlayer.Instance != null)
		{
			Object.Destroy(MusicPlayer.Instance.gameObject);
		}
		
		// A fresh duel goes to the intermediate screen; an AI match or a rematch goes straight to
		// the game selector, and the rematch flag is cleared so it applies to one match only.
		if (!ai && !isRematched)
		{
			SceneTransitionManager.ToIntermediateScreen();
		}
		else
		{
			isRematched = false;
			SceneTransitionManager.ToGameSelector();
		}

		MobileAnalytics.ModeStarted(ai ? MainMode.Tutorial : MainMode.Duel);
	}

	/// <summary>
	/// 완전한 무작위 이전의 이전게임 미포함 게임
	/// </summary>
	public static void RegisterRandomGame()
	{
		List<GameInfo> bundle = GameInfoList.Instance.GetAllInfos(false);
		if (gamesPlayed == null) gamesPlayed = new List<GameInfo>();

		// Each played game removes its first entry with the same systemGameName from the
		// candidates, so played games are not picked again.
		foreach (GameInfo info in gamesPlayed)
		{
			for (int i = 0; i < bundle.Count; ++i)
			{
				if (info.systemGameName == bundle[i].systemGameName)
				{
					bundle.RemoveAt(i);
					break;
				}
			}
		}

		// Random.Range with ints excludes the upper bound, so any remaining index can be chosen;
		// at least one candidate must remain for the lookup to succeed.
		GameInfo newGame = new GameInfo(bundle[UnityEngine.Random.Range(0, bundle.Count)]);

		gamesPlayed.Add(newGame);
	}

	public static void RecordScoreOfLastGame(int p1Score, int p2Score)
	{
		if (gamesPlayed != null && gamesPlayed.Count > 0)
		{
			gamesPlayed[gamesPlayed.Count - 1].p1ScoreHistory = p1Score;
			gamesPlayed[gamesPlayed.Count - 1].p2ScoreHistory = p2Score;
		}

		// A duel reports a two-player finish and an AI match a training finish at its difficulty.
		if (!isAi)
		{
			MobileAnalytics.TwoPlayersGameFinished(CurrentGame);
		}
		else
		{
			// Pro is checked last, so it overrides Hard, the same order DifficultyLevel uses.
			DifficultyLevel level = global::DifficultyLevel.Normal;
			if (isHardAi)
			{
				level = global::DifficultyLevel.Hard;
			}
			if (isProAi)
			{
                level = global::DifficultyLevel.Pro;
			}

			MobileAnalytics.TrainingGameFinished(CurrentGame, level);
		}
	}

	public static void IncreasePlayCountOfLastGame()
	{
		if (gamesPlayed != null && gamesPlayed.Count > 0)
		{
			// AI games count as solo plays and duels as versus, each bumping its own ad counter;
			// nothing happens before a game is registered.
			PlayerData.Local.IncrementMinigamePlayCount(isAi ? PlayStyle.Solo : PlayStyle.Versus, gamesPlayed[gamesPlayed.Count - 1].systemGameName);

			if (isAi) SettingsManager.AdsCounterTraining();
			else SettingsManager.AdsCounter();
		}
	}

	public static bool RegisterCustomGame(string systemGameName)
	{
		List<GameInfo> infos = GameInfoList.Instance.GetAllInfos(true);
		
		GameInfo info = infos.FirstOrDefault(g => g.systemGameName == systemGameName);

		// An unknown name returns false and leaves the played list unchanged.
		if (info == null) return false;

		GameInfo copiedInfo = new GameInfo(info);

		if (gamesPlayed == null) gamesPlayed = new List<GameInfo>();

		gamesPlayed.Add(copiedInfo);
		return true;
	}

	public static void StartNextCustom(string systemGameName)
	{
		// The result is ignored, so the game screen loads even when the name is not found.
		RegisterCustomGame(systemGameName);
		SceneTransitionManager.ToGameScreen();
	}

	public static bool IsAnyoneWinningMatch()
	{
		// The first to 3 match points wins: 3–1 returns true, 2–2 false.
		return p1MatchScore >= 3 || p2MatchScore >= 3;
	}

	private static void ResetMatch()
	{
		p1MatchScore = 0;
		p2MatchScore = 0;
		if (gamesPlayed != null) gamesPlayed.Clear();
		GameInfoList list = (GameInfoList)Resources.Load("GameInfoList");
		
		memCurrentSet = 0;
		memGameCenterSet = new List<int>();
		// One zero per set in the resource's totalSet, with the current set index back at 0.
		for (int i = 0; i < list.totalSet; ++i)
		{
			memGameCenterSet.Add(0);
		}
	}

	public static List<GameInfo> GetPlayedGames()
	{
		// Returns the live list itself; null until a match begins or a game is registered.
		return gamesPlayed;
	}
}
