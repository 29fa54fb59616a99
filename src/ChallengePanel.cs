/*
 * Hosts three tabs, create (Establish), join (Participation) and my challenges (Challenge), plus
 * the shared pieces they use: the loading indicator, the help popup gobD with its tips text, the
 * two settlement panels and umc for messages and starting the game scene. OpenPanel first asks for
 * a name when the user has none, opening the panel only from the name panel's callback.
 * SwicthPanel hides all three tabs and activates one; tabs 1 and 2 open through their own
 * OpenPanel, which starts loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengePanel : MonoBehaviour
{
    public Image[] buttons;
    public Sprite[] sprites;
    public Establish establish;
    public Participation participation;
    public Challenge challenge;
    public GameObject gobD;
    public Text tips;
    public GameObject loding;
    public CreateNamePanel nicknamePanel;
    public ChallengeSettlementPanel challengeSettlementPanel;
    public EndSettlementPanel settlementPanel;
    public UIMainController umc;

    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // With no user data the name prompt is skipped and the panel opens directly.
        if (userData != null
            && string.IsNullOrEmpty(userData.GemName))
        {
            nicknamePanel.OPenPanel(() =>
            {
                gameObject.SetActive(true);
                SwicthPanel(0);
            },"");
            return;
        }
        gameObject.SetActive(true);
        SwicthPanel(0);
    }

    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 切换面板
    /// </summary>
    /// <param name="ID"></param>
    public void SwicthPanel(int ID)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        foreach (var item in buttons)
        {
            item.sprite = sprites[0];
        }
        // ID indexes buttons; 0, 1 and 2 select a tab, and any other valid index only swaps
        // sprites and leaves every tab hidden.
        buttons[ID].sprite = sprites[1];

        establish.gameObject.SetActive(false);
        participation.gameObject.SetActive(false);
        challenge.gameObject.SetActive(false);

        switch (ID)
        {
            case 0:
                // The create tab loads nothing, so a loading indicator left on by another tab is
                // hidden here.
                loding.SetActive(false);
                establish.gameObject.SetActive(true);
                break;
            case 1:
                participation.OpenPanel();
                break;
            case 2:
                challenge.OpenPanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 关闭提示界面
    /// </summary>
    public void CloseTips()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gobD.gameObject.SetActive(false);
    }
}
