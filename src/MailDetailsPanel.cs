/*
 * Holds the text fields that one mail's details are shown in, and hides itself through ClosePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailDetailsPanel : MonoBehaviour
{
    public Text mailDetailsName;
    public Text mailDetailsInfo;
    public Text mailDetailsGreenLeafCound;
    public Text mailDetailsDiamondsCound;

    public void ClosePanel(){
        this.gameObject.SetActive(false);
    }

    public void ReceiveMail(){
        
    }

    public void DeleteMail(){
        
    }
}
