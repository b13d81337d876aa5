/// <summary>
/// Holds the AP awarded for each kind of training clear and challenge clear, and derives the
/// training AP total across all games.
/// </summary>
public class APManager
{
	public static readonly int normalClearAP = 3;
	public static readonly int hardClearAP = 5;
	public static readonly int proClearAP = 7;

	public static readonly int challengeClearAP = 2;

	public static int GetPossibleTrainingAP {
		get {
			// For example, 10 games give 10 × (3 + 5 + 2) = 100; proClearAP is not part of this
			// sum.
			return GameInfoList.Instance.NumberOfGames * (normalClearAP + hardClearAP + challengeClearAP);
		}
	}

	public static int GetTrainingClearAPAmount(DifficultyLevel difficultyLevel)
	{
		if (difficultyLevel == DifficultyLevel.Normal) {
			return normalClearAP;
		} else if (difficultyLevel == DifficultyLevel.Hard) {
			return hardClearAP;
		} else {
			// Any level other than Normal or Hard lands here, Pro included.
			return proClearAP;
		}
	}
}
