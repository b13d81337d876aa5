/*
 * Fills and opens a panel announcing gained AP: the amount with a plus sign, the reason, and
 * PlayerData's total as read at call time, then plays a sound.
 */
using UnityEngine;

public class GetAPPanel : MonoBehaviour
{
    public StringLocalized total;
    public UnityEngine.UI.Text amount;
    public UnityEngine.UI.Text reason;
    public UnityEngine.UI.Text totalText;
    public V2Panel panel;

    public void ShowPanel(int amount, string reason)
    {
        this.amount.text = "+" + amount.ToString();
        this.reason.text = reason;
        this.totalText.text = this.total.Text + " :         " + PlayerData.Local.TotalAP;
        SoundEffectPlayer.Instance.PlayGetAP();
        this.panel.ShowPanel();
    }
}
