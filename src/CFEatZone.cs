using UnityEngine;

/// <summary>
/// A player's mouth, where the frogs go after a right count. Once enabled, each frog (tagged
/// Respawn) that reaches it is eaten: taken off its lotus leaf, queued on the player's score pack
/// and counted as a point, ScoreP1 for the player below and ScoreP2 for the player above. The
/// round ends when the leaves have no frog left.
/// </summary>
public class CFEatZone : MonoBehaviour
{
    public CFPlayer player;

    private bool eating = false;

    public void EnableEatZone()
    {
        eating = true;
    }

    /// <summary>
    /// The zone's trigger collider meets the frog's collider; the frog is destroyed at the end of
    /// the frame, so it is eaten once.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (!eating || !other.CompareTag("Respawn"))
        {
            return;
        }

        other.GetComponentInParent<CFLotusLeaf>().RemoveFrog(other.gameObject);
        player.scorePack.EnqueueFrogScore();

        if (player == CFLogic.Instance.playerBelow)
        {
            ScoreManager.Instance.ScoreP1++;
        }
        else
        {
            ScoreManager.Instance.ScoreP2++;
        }
    }
}
