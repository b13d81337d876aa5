/*
 * Copies the selected game's localized challenge text from GSLogic into the UI text when called.
 */
using UnityEngine;

public class ChallengePanel : MonoBehaviour
{
    public UnityEngine.UI.Text challengeText;
    public GSLogic gsLogic;

    public void UpdateChallengeText()
    {
        this.challengeText.text = this.gsLogic.SelectedGameInfo.challengeText.Text;
    }
}
