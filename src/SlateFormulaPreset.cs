/*
 * Lists a formula's ingredient gems in one text field and highlights those present in a given gem
 * list. RenewalSyntheticFormula empties the shared static Formula.sb, lets JudgmentInclusion
 * append each entry of compoundFormulaS in order, then copies the result into slateFormulaConter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlateFormulaPreset : MonoBehaviour
{
    public Image slateFormulaIcon;
    public Text slateFormulaName;
    public Text slateFormulaInifor;
    public Text slateFormulaConter;
    [NonSerialized]
    public GemstoneController gc;


    [NonSerialized]
    public int SlateID;




    [NonSerialized]
    public List<GemData> compoundFormulaS = new List<GemData>();


    /// <summary>
    /// 刷新信息 
    /// </summary>
    /// <param name="gs"></param>
    public void RenewalSyntheticFormula(List<Gemstone> gs)
    {

        // Formula.sb is static and shared, so it is emptied first; otherwise text from an earlier
        // refresh would lead the result.
        Formula.sb.Remove(0, Formula.sb.Length);

        foreach (GemData g in compoundFormulaS)
        {
            JudgmentInclusion(g, gs);

        }

           slateFormulaConter.text = Formula.sb.ToString();
    }

    /// <summary>
    /// 判断是配方否包含宝石
    /// </summary>
    /// <param name="gd"></param>
    /// <param name="gs"></param>
    public void JudgmentInclusion(GemData gd, List<Gemstone> gs)
    {
        // Stops at the first matching ID, so each entry is written once; a null or non-matching
        // list writes it plain. Example: Title Ruby and Code R give a colored "Ruby(R)" plus a
        // space when matched, and " Ruby(R) " otherwise.
        if(gs!=null)
        {
            foreach (Gemstone g in gs)
            {
                if (gd.ID == g.ID)
                {
                    Formula.sb.Append("<color=#FF5A39>");

                    Formula.sb.Append(gd.Title);
                    Formula.sb.Append("(");
                    Formula.sb.Append(gd.Code);
                    Formula.sb.Append(")");
                    Formula.sb.Append("</color> ");
                    return;
                }
            }
        }
       
        Formula.sb.Append(" ");
        Formula.sb.Append(gd.Title);
        Formula.sb.Append("(");
        Formula.sb.Append(gd.Code);
        Formula.sb.Append(")");
        Formula.sb.Append(" ");
    }
}
