/*
 * A button that upgrades gem with the combine group symthesisGrout through uic, then closes the
 * button group and the gem panel. All three fields must be assigned in code.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;

public class UpgradeBUtton : MonoBehaviour
{
    public Text nameText;

    [NonSerialized]
    public Gemstone gem;
    [NonSerialized]
    public CombineGem symthesisGrout;
    [NonSerialized]
    public UIController uic;
    public void ButtonClick()
    {
        uic.UpgradeGem(gem, symthesisGrout);
        uic.CloseButtonGroup();
        uic.mif.CloseGemPanel();
    }
}
