/*
 * Holds the rewards panel's widgets, and on Start sets the continue button's child label to
 * localized text 63.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RewardsPanelController : MonoBehaviourBase
{
    private Action _onClosed;

    public Text titleText;
    public Text tipText;
    public Image rewardImage;
    public Button btnContinue;
    public GameObject innerPanel;

    void Start()
    {
        btnContinue.transform.GetComponentInChildren<Text>().text = GameData.getText("63");
    }
}
