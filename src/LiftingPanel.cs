/*
 * Builds a refining list with one Probability row for each pairing of a gem category, except ID 9,
 * with a probability model. It then keeps each row's gold cost and success chance in step with
 * talent and luck bonuses. Rows keep base values in gGroudBase and gTotalProbability. This lets
 * RefreshData, run from OnEnable on each opening, recompute the discounted cost and boosted chance
 * without compounding them. OpenPanel and ClossPanel toggle the panel and gc.cm.prohibitZoomLens.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class LiftingPanel : MonoBehaviour
{
    public Probability probability;
    public GameObject content;
    public GemstoneController gc;
    [System.NonSerialized]
    public float gemEvoluNumber;
    /// <summary>
    /// Rows are created once in Start; RefreshData only updates them.
    /// </summary>
    List<Probability> Probabilitys = new List<Probability>();
    // Start is called before the first frame update
    void Start()
    {
         List<GemCategoryData> gemCategoryDatas = GameData.getAllData<GemCategoryData>();
        List<GemProbabilityModelData> gemProbabilityModelDatas = GameData.getAllData<GemProbabilityModelData>();
        List<GemData> GemDatas = GameData.getAllData<GemData>();
        UserData userData = GlobalManager.getUserData();
        int rowCount = 0;
        Sprite spr;
        foreach (GemCategoryData gcd in gemCategoryDatas)
        {
            if (gcd.ID != 9)
            {
                foreach (GemProbabilityModelData gpmd in gemProbabilityModelDatas)
                {
                    Probability pro = Instantiate(probability);
                    pro.transform.SetParent(content.transform, false);
                    pro.gc = gc;
                    // The row's gem is the GemData whose level equals the model's leve in this
                    // category. Its sprite is the gc.uic.gemIcons entry named after Address.
                    GemData gemdata = GemDatas.FirstOrDefault(a => a.level == gpmd.leve && a.GemCategoryDataID == gcd.ID);
                    spr = gc.uic.gemIcons.First(a => a.name == gemdata.Address);
                    if (spr != null)
                    {
                        pro.gemicon.sprite = spr;
                    }
                    pro.GetComponent<Probability>().liftingPanel = this;
                    pro.gName = gemdata.Title;
                    pro.gcode = "["+gemdata.Code+ "]";
                    pro.gemLevel = gemdata.level;
                    pro.genID = gemdata.GemCategoryDataID;
                    pro.gGroud = gpmd.Cost;
                    pro.gGroudBase = gpmd.Cost;
                    pro.gGems = gpmd.Gems;
                    // Chances are stored as percentages: model Probability 0.3 gives 30, and with
                    // allLuckBonus 0.05, gProbability becomes 35 while the text shows both parts.
                    pro.gTotalProbability = gpmd.Probability * 100;
                    if (gc.allLuckBonus != 0)
                    {
                        pro.gProbability = (gpmd.Probability + gc.allLuckBonus) * 100;
                        pro.gemProbability.text = string.Format(GameData.getText("453"), pro.gTotalProbability, (gc.allLuckBonus * 100));
                    }
                    else
                    {
                        pro.gProbability = gpmd.Probability * 100;
                        pro.gemProbability.text = string.Format(GameData.getText("140"), pro.gTotalProbability);
                    }
                    if (userData.talentsAdd[23] != 0)
                    {
                        // talentsAdd[23] is a fraction taken off the cost, truncated toward zero:
                        // cost 200 at 0.15 gives 200 - 30 = 170, and cost 150 at 0.15 gives 150 -
                        // 22 = 128.
                        int GroudValue = gpmd.Cost - (int)(gpmd.Cost * userData.talentsAdd[23]);
                        pro.gGroud = GroudValue;
                        pro.gemGroud.text = GroudValue.ToString();
                    }
                    Probabilitys.Add(pro);
                    rowCount++;
                }
            }
        }
        // The content height grows by 130 units per row plus 40, so the scroll area fits every
        // row.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rowCount * 130 + 40);
    }
    //关闭精炼面板
    public void ClossPanel()
    {
        gc.cm.prohibitZoomLens = false;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }
    //打开精炼面板
    public void OpenPanel()
    {
        gc.cm.prohibitZoomLens = true;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
    }
    //打开面板就刷新数据
    private void OnEnable()
    {
        // Unity runs OnEnable before Start on the first activation, so the list is still empty
        // then and Start sets the values itself. Later openings recompute them here.
        RefreshData();
    }
    public void RefreshData()
    {
        UserData userData  = GlobalManager.getUserData();
        foreach (Probability pr in this.Probabilitys){
            if (userData.talentsAdd[23] != 0)
            {
                int GroudValue = pr.gGroudBase - (int)(pr.gGroudBase * userData.talentsAdd[23]);
                pr.gGroud = GroudValue;
                pr.gemGroud.text = GroudValue.ToString();
            }
            else
            {
                pr.gGroud = pr.gGroudBase;
                pr.gemGroud.text = pr.gGroudBase.ToString();
            }
            if (gc.allLuckBonus != 0)
            {
                // Adds the luck bonus to the stored base percentage, so repeated refreshes never
                // stack it.
                pr.gProbability = pr.gTotalProbability + (gc.allLuckBonus * 100);
                pr.gemProbability.text = string.Format(GameData.getText("453"), pr.gTotalProbability, (gc.allLuckBonus * 100));
            }
            else
            {
                pr.gProbability = pr.gTotalProbability;
                pr.gemProbability.text = string.Format(GameData.getText("140"), pr.gTotalProbability);
            }
        }
    }
    //快速查找
    public void FastSearch(int value)
    {
        // Scrolls 780 units per step, six times the 130-unit row height used in Start, so value 2
        // moves the content to 1560.
        value = value * 780;
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, value);
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
    }
}
