/*
 * Drives the battle HUD strip: the wave label with the current enemy name, a slider for the
 * enemies left, an optional "current/whole" counter and the player's rank title. OnEnable
 * refreshes the rank and blanks the counter. MonsterDisplay must run at the start of a wave to
 * store the enemy total. Each later MonsterNumber call then counts one enemy down against that
 * stored base.
 */
using RangerGame;
using UnityEngine;
using UnityEngine.UI;

public class EnemyWave : MonoBehaviour
{
    public Text monsterDisplay;
    public Slider monsterNumber;
    public GemstoneController gc;
    [System.NonSerialized]
    public int currentMosterNUmber;
    /// <summary>
    /// Enemy total captured by MonsterDisplay; it stays fixed while currentMosterNUmber counts
    /// down, so their ratio gives the slider fraction.
    /// </summary>
    int currentMosterNUmberBase;
    public Text militaryText;//军衔区域
    public Text enemyNumber;

    void OnEnable()
    {
        Military();
        EnemyNumberDisplay(0,0);
    }

    /// <summary>
    /// A current value of 0 blanks the label instead of showing "0/whole"; for example (3, 10)
    /// shows "3/10".
    /// </summary>
    public void EnemyNumberDisplay(int current,int whole)
    {
        if (current == 0)
        {
            enemyNumber.text = "";
        }
        else 
        {
            enemyNumber.text = current + "/" + whole;
        }
    }

    /// <summary>
    /// 密码牌军衔显示
    /// </summary>
    public void Military()
    {
        UserData userData = GlobalManager.getUserData();
        // Military 0 means no rank has been earned, so the localized text for key 207 stands in
        // for a rank name; otherwise the rank row with that ID supplies Appellation.
        if (userData.Military == 0)
        {
            if (userData.GemName != "")
            {
                militaryText.text = "★" + userData.GemName + " " + GameData.getText("207") + "★";
            }
            else 
            {
                militaryText.text = "★" + GameData.getText("207") + "★";
            }
        }
        else 
        {
            var rank = GameData.getSingleData<RankInformationData>(userData.Military);
            if (userData.GemName != "")
            {
                militaryText.text = "★" + userData.GemName + " " + rank.Appellation + "★";
            }
            else 
            {
                militaryText.text = "★" + rank.Appellation + "★";
            }
        }
    }

    public void Wavenumber() 
    {
        // MonsterSpecies runs first so that currentEnemyID matches gc.wave before the name lookup;
        // unlike MonsterDisplay, this resets neither counter.
        gc.MonsterSpecies(gc.wave);
        var enemyNameData = GameData.getSingleData<EnemyNameData>(gc.currentEnemyID);
        string str = enemyNameData.EnemyName;
        monsterDisplay.text = GameData.getText("208") + gc.wave.ToString() + " " + str;
        monsterNumber.value = 1;
    }
    public void MonsterDisplay() 
    {
        string str="";

        // An enemy ID of 0 or less skips the lookup and leaves the name part empty.
        if (gc.currentEnemyID>0)
        {
            var enemyNameData = GameData.getSingleData<EnemyNameData>(gc.currentEnemyID);
            str = enemyNameData.EnemyName;
        }
        monsterDisplay.text = GameData.getText("208") + gc.wave.ToString() + " " + str;
        currentMosterNUmber = gc.enmNumber;
        currentMosterNUmberBase = gc.enmNumber;
        monsterNumber.value = 1;
    }
    public void MonsterNumber() 
    {
        currentMosterNUmber--;
        // Float division gives the remaining fraction; with a base of 10, three calls leave the
        // slider at 0.7.
        monsterNumber.value = (float)currentMosterNUmber / currentMosterNUmberBase;
    }

    // Update is called once per frame
    void Update()
    {   
        
        
    }
}
