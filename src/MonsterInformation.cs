/*
 * Shows one enemy's stats in UI text fields, rebuilding every field each frame from Update. The
 * enemy is assigned at runtime, and once it is null the panel hides itself. A modified value is
 * shown as its base value followed by the difference in color: green for a gain, red for a loss.
 * Enabling the panel always hides the gem panel first.
 */
using UnityEngine;
using UnityEngine.UI;
public class MonsterInformation : MonoBehaviour
{
    public Text hp;
    public Text attack;
    public Text defense;
    public Text speed;
    public Text gold;


    /// <summary>
    /// Set at runtime rather than in the Inspector; a null value makes the next refresh close the
    /// panel.
    /// </summary>
    [System.NonSerialized]
    public Enemy enem;


    public GameObject gemsPanel;
    public void CloseGemPanel()
    {
        gemsPanel.SetActive(false);
    }
    void OnEnable()
    {
        CloseGemPanel();
    }
    public void MonsterInformationDisplay()
    {
        if(enem==null)
        {
            ClossPanel();
        }
        else
        {
            hp.text = enem.Life + "/" + enem.LifeBase;
            // Because && binds tighter than ||, the red reduction appears when AttackForeAddEnm is
            // nonzero, or when talentsAdd[20] and AttackForeAddScen are both nonzero.
            if (GlobalManager.getUserData().talentsAdd[20] != 0 && enem.AttackForeAddScen != 0 || enem.AttackForeAddEnm!=0)
            {
                attack.text = enem.AttackForceBase.ToString("f0") +
                              "<color=#FF0000>-" + (enem.AttackForeAddScen + enem.AttackForeAddEnm) + "</color>";
            }
            else
            {
                attack.text = enem.AttackForceBase.ToString("f0");
            }

            // Example: DefenseBase 10 with Defense 12 gives 10 plus a green +2, while Defense 8
            // gives a red -2, the minus coming from the negative number itself; speed below works
            // the same way.
            int defenseGap = enem.Defense - enem.DefenseBase;
            if (defenseGap > 0)
            {
                defense.text = enem.DefenseBase.ToString("f0") + "<color=#00FF00>+" + defenseGap.ToString("f0") + "</color>";
            }
            else if (defenseGap == 0)
            {
                defense.text = enem.DefenseBase.ToString("f0");
            }
            else
            {

                defense.text = enem.DefenseBase.ToString("f0") + "<color=#FF0000>" + defenseGap.ToString("f0") + "</color>";
            }
            int speedGap = enem.MoveSpeed - enem.MoveSpeedBase;
            if (speedGap > 0)
            {
                speed.text = enem.MoveSpeedBase.ToString("f0") + "<color=#00FF00>+" + speedGap.ToString("f0") + "</color>";
            }
            else if (speedGap == 0)
            {
                speed.text = enem.MoveSpeedBase.ToString("f0");
            }
            else
            {

                speed.text = enem.MoveSpeedBase.ToString("f0") + "<color=#FF0000>" + speedGap.ToString("f0") + "</color>";
            }

            gold.text = enem.gold.ToString();

        }

    }
    public void ClossPanel()
    {
        this.gameObject.SetActive(false);
    }
    void Update()
    {
        MonsterInformationDisplay();
    }
}
