/*
 * Runs one two-player round. It builds shared random patterns that each player reads with its own
 * spawn counter, starts both players, and ends the match exactly once. PrepareGame has to run
 * before BeginGame, because the players' first template spawns read the patterns it builds.
 * EndGame stops both players, lets the winner celebrate after a short delay, and then moves to the
 * result screen.
 */
using UnityEngine;
using System.Collections;

public class RKLogic : MonoBehaviour
{
    private const int rocketPatternLength = 100;
    private const int ambiguityPatternLength = 100;
    private const float ambiguityPercentage = 0.08f;

    public RKPlayer player1, player2;
    public bool[] rocketPattern;
    public bool[] ambiguityPattern;
    public Animation cameraIntro;

    private bool ended = false;

    public void PrepareGame()
    {
        MakeRocketPattern();
        MakeAmbiguityPattern();
        player1.Wrong();
        player2.Wrong();
        cameraIntro.Play();
        if (MatchManager.isAi)
        {
            player2.AiUi();
        }
    }

    public void BeginMoving()
    {
        player1.Normal();
        player2.Normal();
    }

    public void BeginGame()
    {
        player1.RunLogic(this);
        player2.RunLogic(this);
    }

    /// <summary>
    /// The index wraps, so a player's spawn count past 99 reuses the pattern from the start; for
    /// example, index 105 reads entry 5.
    /// </summary>
    public bool GetRocketPattern(int index)
    {
        return rocketPattern[index % rocketPatternLength];
    }

    public bool GetAmbiguityPattern(int index)
    {
        return ambiguityPattern[index % ambiguityPatternLength];
    }

    /// <summary>
    /// Writes runs of 4 to 7 false entries (the int overload of Random.Range excludes its maximum),
    /// each followed by one true. A matching template therefore comes up once every 5 to 8 spawns.
    /// For example, a length of 4 writes indices 0-3 as false and index 4 as true. The last run may
    /// be cut short at the end of the array.
    /// </summary>
    private void MakeRocketPattern()
    {
        rocketPattern = new bool[rocketPatternLength];
        int index = 0, length;

        string s = string.Empty;
        while (index < rocketPatternLength)
        {
            length = UnityEngine.Random.Range(4, 8);

            while (length > 0 && index < rocketPatternLength)
            {
                rocketPattern[index] = false;
                s += "false ";
                length--;
                index++;

                if (length == 0 && index < rocketPatternLength)
                {
                    rocketPattern[index] = true;
                    s += "true ";
                    index++;
                }
            }
        }
    }

    /// <summary>
    /// Each entry is independently true with a chance of about 8%. Callers only consult it where
    /// the rocket pattern is false.
    /// </summary>
    private void MakeAmbiguityPattern()
    {
        ambiguityPattern = new bool[ambiguityPatternLength];

        for (int i = 0; i < ambiguityPatternLength; i++)
            ambiguityPattern[i] = UnityEngine.Random.value < ambiguityPercentage ? true : false;
    }

    public void EndGame(int loserIndex)
    {
        // Both players' Hitted can reach this, so the flag makes only the first call count.
        if (ended) return;
        ended = true;

        // loserIndex is the losing player's playerId: 1 means player2 won, and any other value
        // means player1 won.
        RKPlayer winner = loserIndex == 1 ? player2 : player1;

        player1.StopLogic();
        player2.StopLogic();

        StartCoroutine(EndGameRoutine(winner, loserIndex));
    }
    IEnumerator EndGameRoutine(RKPlayer winner, int loserIndex)
    {
        yield return new WaitForSeconds(0.6f);
        winner.Yay();
        CameraControl.Instance.GameSet();
        yield return new WaitForSeconds(3);
        // Passes the winner's number (2 when player 1 lost) and whether player 1 never lost a
        // life.
        SceneTransitionManager.GoToResultScreen(loserIndex == 1 ? 2 : 1, !player1.loseLife);
    }
}
