/*
 * Marks the user's saved attack mode in a list of labels, then shows or hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class AttackModePanel : MonoBehaviour
{
    public List<Text> attackModeConfirmText = new List<Text>();
    public void OPenPanel(bool isOpen)
    {
        UserData userData = GlobalManager.getUserData();
        foreach (var modeText in attackModeConfirmText)
        {
            modeText.text = GameData.getText("460");
        }
        // Every label is first reset to the "460" text so that only the entry at AllAttackMode
        // shows "461"; that index must be within the list.
        attackModeConfirmText[userData.AllAttackMode].text = GameData.getText("461");
        gameObject.SetActive(isOpen);
    }
}
