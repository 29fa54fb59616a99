/*
 * Builds a gem's evolution rows and its formula line for the information panel. InformationDisplay
 * walks the recipe's evolution chain, adds one row per step under node and sizes the card to fit.
 * RenewalSyntheticFormula rewrites the formula text in one static StringBuilder that every
 * instance shares. Ingredients already owned are wrapped in a colour tag: for type 0 this means
 * present in the passed gem list, otherwise present in gc.gemstone.
 */
using RangerGame;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Formula : MonoBehaviour
{

    /// <summary>
    /// Shared by every Formula instance; each rebuild clears it first, so only the text of the
    /// latest call survives.
    /// </summary>
    public static StringBuilder sb = new StringBuilder(200);
  
    
    [System.NonSerialized]
    public int formualType;
    [System.NonSerialized]
    public int formualCategory;
    [System.NonSerialized]
    public int gemID;//DATA的ID
    
    [System.NonSerialized]
    public int evolutionNumber;//统计几次进化

    [System.NonSerialized]
    public GemstoneController gc;
    [System.NonSerialized]
    public InformationPanel ifp;
    [System.NonSerialized]
    public int levelGold;
    public Image gemIcon;
    public Text gemName;
    public Text gemDesc;
    public Text gemEvolution;
    public GameObject node;
    private static TowerRecipeData recipe;
    [System.NonSerialized]
    public List<GemData> compoundFormulaS = new List<GemData>();
    [System.NonSerialized]
    public List<GemData> comAssisteds = new List<GemData>();
    private GemData stepGem;
    private GemData previousGem;
    private static Sprite spr;
    private bool isPlaced;

    /// <summary>
    /// 刷新合成公式
    /// </summary>
    public void InformationDisplay()
    {
        recipe = GameData.getSingleData<TowerRecipeData>(gemID);
        for (int i = 0; i < recipe.evolutionIDS.Length; i++)
        {
            // Every step's row shows the price of the step before it. The first uses levelGold, so
            // a chain A, B, C gives prices levelGold, A.levelGold and B.levelGold.
            stepGem = GameData.getSingleData<GemData>(recipe.evolutionIDS[i]);      
            if (i == 0)
            {
                EvlutionGem(stepGem.Title, stepGem.desc, stepGem.Address, levelGold);
            }
            else
            {
                previousGem = GameData.getSingleData<GemData>(recipe.evolutionIDS[i-1]);
                EvlutionGem(stepGem.Title, stepGem.desc, stepGem.Address, previousGem.levelGold);
            }
            evolutionNumber++;
        }
        // The card grows 95 units per counted step on a base of 240; three steps on first use give
        // a height of 525. evolutionNumber is not reset here and keeps counting across calls.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(900, (240 + evolutionNumber * 95));
        transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 创建进化公式单项Prefabs
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="desc">描述</param>
    /// <param name="address">图片</param>
    /// <param name="gold">价格</param>
    public void EvlutionGem(string title,string desc,string address,int gold)
    {
        Evolution ev =  Instantiate(ifp.evolution);
        ev.transform.SetParent(node.transform,false);
        ev.gemName.text = title;
        ev.gemDesc.text = desc;
        spr = null;
        // The icon is matched by sprite name against the controller's icon list; with no match the
        // prefab's own sprite stays.
        spr = gc.uic.gemIcons.FirstOrDefault(a => a.name.Equals(address));
        if (spr != null)
        {
            ev.Icon.sprite = spr;
        }
        ev.grod.text = gold.ToString();
        // The price and its Text are registered with the information panel's evolutionaryDatas
        // list alongside the row.
        EvolutionaryData evolutionaryData = new EvolutionaryData();
        evolutionaryData.gold = gold;
        evolutionaryData.goldText = ev.grod;
        ifp.evolutionaryDatas.Add(evolutionaryData);
    }


    /// <summary>
    /// 刷新公式信息
    /// </summary>
    public void RefreshData() 
    {
        
    }


    /// <summary>
    /// 刷新字体
    /// </summary>
    public void RenewalSyntheticFormula(List<Gemstone> gs)
    {
        // Empties the shared builder so text from another instance does not carry over.
        sb.Remove(0, sb.Length);
        if (formualType == 0)//宝石合成公式 
        {
            for (int i = 0; i < compoundFormulaS.Count; i++)
            {
                JudgmentInclusion(compoundFormulaS[i], gs);
            }
        }
        else
        {
            // Non-gem formulas ignore gs and check the gems placed in gc.gemstone; a trailing
            // space is appended after the list.
            for (int i = 0; i < compoundFormulaS.Count; i++)
            {
                SlateInter(compoundFormulaS[i], true);
            }
            sb.Append(" ");
        }
        gemEvolution.text = sb.ToString();
    }
    /// <summary>
    /// 判断合成公式
    /// </summary>
    /// <param name="gd"></param>
    /// <param name="gs"></param>
    public void JudgmentInclusion(GemData gd, List<Gemstone> gs) 
    {
        // A null list shows every ingredient plain. Otherwise the first ID match writes
        // "<color=#FF5A39>Title(Code)</color> " and returns, so an ingredient is written once
        // however many copies are owned.
        if (gs != null)
        {
            foreach (var item in gs)
            {
                if (gd.ID == item.ID)
                {
                    sb.Append("<color=#FF5A39>");
                    sb.Append(gd.Title);
                    if (gd.Code != null)
                    {
                        sb.Append("(");
                        sb.Append(gd.Code);
                        sb.Append(")");
                    }
                    sb.Append("</color> ");
                    return;
                }
            }
        }
        // An unmatched ingredient is written as " Title(Code) ", or " Title " when Code is null.
        sb.Append(" ");
        sb.Append(gd.Title);
        if (gd.Code != null)
        {
            sb.Append("(");
            sb.Append(gd.Code);
            sb.Append(")");
        }
        sb.Append(" ");
    }
    public void SlateInter(GemData gd,bool isend)
    {
        StoneSlate(gd);
        // isPlaced is left by StoneSlate on the instance, so StoneSlate must run just before these
        // checks.
        if (isPlaced)
        {
            sb.Append("<color=#FF5A39>");
        }
        sb.Append(" ");
        sb.Append(gd.Title);
        sb.Append(" ");
        if (gd.Code != null)
        {
            sb.Append("(");
            sb.Append(gd.Code);
            sb.Append(") ");
        }
        if (isPlaced)
        {
            sb.Append("</color>");
        }
    }
    /// <summary>
    /// Stops scanning at the first placed gem with the same ID; an empty gc.gemstone leaves
    /// isPlaced false.
    /// </summary>
    private void StoneSlate(GemData gd) 
    {
        isPlaced = false;
        foreach (var item in gc.gemstone)
        {
            if (item.ID == gd.ID)
            {
                isPlaced = true;
                break;
            }
        }
    }
}
