/*
 * Builds one MailBrief row under content for each entry in the held mail list, linking each row
 * back to this panel with its list index.
 */
using System.Collections.Generic;
using WelleVik.Communication.Request;
using WelleVik.Communication.Response;
using UnityEngine;

public class MailPanel : MonoBehaviour
{
    public MailBrief mailBrief;
    
    public GameObject content;

    public MailDetailsPanel mailDetailsPanel;

    private MailListResponse Mails;
    public void EstablishMail()
    {
        if (Mails != null)
        {
            for (int i = 0; i < Mails.List.Count; i++)
            {
                MailBrief mb = Instantiate(mailBrief);
                // Passing false keeps the prefab's local layout rather than its world position.
                mb.transform.SetParent(content.transform, false);
                MailBrief copy = mb.GetComponent<MailBrief>();
                copy.mailName.text = Mails.List[i].MailTitle;
                copy.mailInfo.text = Mails.List[i].MailContent;
                // The row is identified by its list position, not a server id.
                copy.id = i;
                copy.mailPanel = this;
            }
        }
    }

    public void OpenPanel(){
        this.gameObject.SetActive(true);
    }

     public void ClosePanel(){
         this.gameObject.SetActive(false);
     }
}
