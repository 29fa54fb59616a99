/*
 * Holds a mail list entry's name and info texts, its open and close buttons, its id and its
 * MailPanel.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public class MailBrief : MonoBehaviour
{

    public Text mailName;
    public Text mailInfo;
    public Button mailOpenBtn;
    public Button mainClosebtn;
    [System.NonSerialized]
    public int id;
    [System.NonSerialized]
    public MailPanel mailPanel;
    public void OpenMail()
    {
        
    }

    public void DeleteMail()
    {
        
    }

}
