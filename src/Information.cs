/*
 * Shows the quality odds table and pays gold to raise gemGradeLevel, which starts at 1 and stops
 * at 10. Each level's QualityData supplies five percentages and a gold cost. The cost shown is
 * always that of the next level, and the price display is hidden once level 10 is reached.
 * BasicInformation writes four counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Information : MonoBehaviour
{
    public Text level1;
    public Text level2;
    public Text level3;
    public Text level4;
    public Text level5;
    public Text level;
    public Text length;
    public Text stone;
    public Text basicGem;
    public Text synthGem;
    [System.NonSerialized]
    public int gemGradeLevel = 1;
    public UIController uic;
    // Start is called before the first frame update
    void Start()
    {

    }

    // 质量概率等级信息界面显示
    public void ProbabilityDisplay(int leve)
    {
        // Probability must hold at least five entries. The percentages come from leve, while the
        // level label and the next price use gemGradeLevel.
        int[] pat = GameData.getSingleData<QualityData>(leve).Probability;
        level1.text = pat[0].ToString() + "%";
        level2.text = pat[1].ToString() + "%";
        level3.text = pat[2].ToString() + "%";
        level4.text = pat[3].ToString() + "%";
        level5.text = pat[4].ToString() + "%";
        level.text = gemGradeLevel.ToString();
        if (gemGradeLevel < 10)
        {
            uic.improvingConsumption.text = GameData.getSingleData<QualityData>(gemGradeLevel + 1).Gold.ToString();
        }
        else
        {
            uic.qualityPrice.gameObject.SetActive(false);
        }
    }
    //升级按钮
    public void Probability()
    {
        if (gemGradeLevel < 10)
        {
            // The level is raised before the gold check and lowered again if gold is short. For
            // example, at level 3 it tries level 4's Gold and, if goldCoin is below it, returns to
            // 3 and shows text 10.
            gemGradeLevel++;
            QualityData q = GameData.getSingleData<QualityData>(gemGradeLevel);
            int price = q.Gold;
            //升级概率价格
            uic.improvingConsumption.text = price.ToString();
            //判断金币是否足够
            if (uic.gc.goldCoin >= price)
            {
                // Gold is deducted only after the check passes, and the new odds come from the
                // same QualityData as the price.
                uic.GoldCoinDisPlay(-price);
                int[] pat = q.Probability;
                level1.text = pat[0].ToString() + "%";
                level2.text = pat[1].ToString() + "%";
                level3.text = pat[2].ToString() + "%";
                level4.text = pat[3].ToString() + "%";
                level5.text = pat[4].ToString() + "%";
                level.text = gemGradeLevel.ToString();
                if (gemGradeLevel < 10)
                {
                    //升级概率价格
                    uic.improvingConsumption.text = GameData.getSingleData<QualityData>(gemGradeLevel + 1).Gold.ToString();
                    if (gemGradeLevel != 1)
                    {
                        uic.DisplayTips(GameData.getText("146"), 0.5f);
                    }
                }
                else
                {
                    uic.qualityPrice.gameObject.SetActive(false);
                }
            }
            else
            {
                gemGradeLevel--;
                uic.DisplayTips(GameData.getText("10"), 0);
            }
        }
        else
        {
            uic.DisplayTips(GameData.getText("85"), 0);
        }

    }

    public void BasicInformation( int leng, int ston, int basic, int synth)
    {
        length.text = leng.ToString();
        stone.text = ston.ToString();
        basicGem.text = basic.ToString();
        synthGem.text = synth.ToString();
    }
    void Update()
    {

    }
}
