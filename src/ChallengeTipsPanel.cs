/*
 * Shows a tip panel that remembers the ID given to OpenPanel; clicking it plays a click sound and
 * hides it, then for ID 1 or 2 opens the challenge panel on page 2, while ClosePanel only hides
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeTipsPanel : MonoBehaviour {

    public ChallengePanel challengePanel;

    int id;

    public void OpenPanel(int ID)
    {
        id = ID;
        this.gameObject.SetActive(true);
    }

    public void ClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
        // Any other id, including 0 before OpenPanel runs, only closes the panel.
        switch (id)
        {
            case 1:
                challengePanel.OpenPanel();
                challengePanel.SwicthPanel(2);
                break;
            case 2:
                challengePanel.OpenPanel();
                challengePanel.SwicthPanel(2);
                break;
        }
    }

    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
    }

}
