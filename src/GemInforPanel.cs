/*
 * Fills a gem detail panel from a Gemstone and its GemData: name and level, attack power with
 * colored bonus parts, speed, range, attack type, kills, skills, damage dealt, synthesis recipe, a
 * three-image star bar and the target mode. informationDisplay must run before the other public
 * methods, because it stores the gem that AttackModeModify cycles and ClosePanel reads. ClosePanel
 * hands control back to gc.uic. It reopens the button group from displayArraya and, for gems
 * flagged isSynthesis, recreates the composite button.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Linq;
using static DataNode;

public class GemInforPanel : MonoBehaviour
{
    public Image head;
    /// <summary>
    /// Must hold at least three images. informationDisplay fills them in order, each in steps of
    /// 0.3, 0.6 and 1, as the kill tier rises.
    /// </summary>
    public System.Collections.Generic.List<Image> star1;
    public Text grade;
    public Text attackForce;
    public Text attackSpeed;
    public Text attackRange;
    public Text attackType;
    public Text lillUnit;
    public Text skillDesc;
    public Text injuryStatistic;
    public Text synthesis;
    public Text attackMode;
    public GemstoneController gc;
    private Gemstone gemstone;
    /// <summary>
    /// List handed to gc.uic.OpenButtonGroup when the panel closes; nothing in this class changes
    /// it.
    /// </summary>
    public System.Collections.Generic.List<int> displayArraya = new System.Collections.Generic.List<int>();

    // 貺石信息展示
    public void informationDisplay(Gemstone gem)
    {
        gemstone = gem;
        GemData gemData = GameData.getSingleData<GemData>(gem.ID);
        head.sprite = Resources.Load("Gem/" + gemData.Address, typeof(Sprite)) as Sprite;//图
        string str = "";
        // The bracketed code prefix is added only when the gem has a Code; the level always
        // follows getText("18").
        if (gem.Code != null)
        {
            str = str + "【" + gem.Code + "】 ";
        }
        str = str + gem.Title + " " + GameData.getText("18") + gem.level + "";
        grade.text = str;//貺石名称、编号
        // Shows total attack, then in parentheses the base value followed by each nonzero bonus in
        // its own color. For example, base 100 with addition 20 and series 5 gives
        // total(100+20+5), with the closing parenthesis added when the text is assigned.
        str = GameData.getText("41") + gem.AttackForce.ToString() +
                "(" + gem.AttackForceBase.ToString() + "";//攻击力
        if (gem.AttackForeAddition != 0f)
        {
            str += ("<color=#FF6250FF>+" + gem.AttackForeAddition.ToString() + "</color>");
        }
        if (gem.AttackForeAddKill != 0f)
        {
            str += ("<color=#00EEFF>+" + gem.AttackForeAddKill.ToString() + "</color>");
        }
        if (gem.AttackForeAddSeries != 0f)
        {
            str += ("<color=#FFFF00>+" + gem.AttackForeAddSeries.ToString() + "</color>");
        }
        if (gem.AllAttackForeAddition != 0f)
        {
            str += ("<color=#FF00FF>+" + gem.AllAttackForeAddition.ToString() + "</color>");
        }
        attackForce.text = str + ")";

        // The breakdown in parentheses appears only when there is a speed addition; values use two
        // decimals, so 1.5 shows as 1.50.
        if (gem.AttackSpeedAddition != 0)
        {
            attackSpeed.text = GameData.getText("42") + gem.AttackSpeed.ToString("f2") +
            "(" + gem.AttackSpeedBase.ToString("f2") + "<color=#FF6250FF>+" + gem.AttackSpeedAddition.ToString("f2") + "</color>)";//攻速
        }
        else
        {
            attackSpeed.text = GameData.getText("42") + gem.AttackSpeed.ToString("f2");//攻速
        }

        // Range is scaled by 50 and rounded to a whole number before filling the format text, so
        // AttackRange 3.2 shows 160.
        attackRange.text = string.Format(GameData.getText("363"), (gem.AttackRange * 50).ToString("f0"));//攻击范围
        if (gem.AttackCategory == 0)
        {
            str = GameData.getText("91");//攻击类型
        }
        if (gem.AttackCategory == 1)
        {
            str = GameData.getText("92");
        }
        if (gem.AttackCategory == 2)
        {
            str = GameData.getText("93");
        }
        attackType.text = str;//攻击类型
        str = GameData.getText("94") + gem.TotalKill.ToString();
        int killTier;
        if (gem.TotalKill != 0)//总击杀数
        {
            // The kill bonus is ten percent per ten kills, capped at tier 9: 57 kills gives +50%
            // and 250 kills gives +90%. Zero kills shows no bonus part.
            int killBonusTier = gem.TotalKill / 10;
            if (killBonusTier > 9)
            {
                killBonusTier = 9;
            }
            str = str + "(" + GameData.getText("95") + "+" + killBonusTier * 10 + "%)";
        }
        lillUnit.text = str;
        //技能描述
        str = "";
        // Skills are listed only when AbilitysID has entries. Each Ability in Abilitys then adds a
        // new line with its category title in brackets and its description.
        if (gem.AbilitysID != null && gem.AbilitysID.Length != 0)
        {
            foreach (Ability skill in gem.Abilitys)
            {
                str = str + "\n[" + skill.AbilityCategory.Title + "]" + skill.Description;
                // Abilities of category 7 also show upperLimitGoldCoin against the ability's third
                // parameter, as current/limit.
                if (skill.AbilityCategoryID == 7)
                {
                    str = str + "(" + gem.upperLimitGoldCoin + "/" + skill.Params[2] + ")";
                }
            }
            skillDesc.text = GameData.getText("96") + str;//技能描述
        }
        else
        {
            // Without abilities, the heading is followed by the same getText("99") text used when
            // no recipe matches.
            skillDesc.text = GameData.getText("96") + "\n" + GameData.getText("99");
        }
        injuryStatistic.text = GameData.getText("97") + gem.TotalHurt.ToString();
        //合成条件
        System.Collections.Generic.List<TowerRecipeData> towerRecipeData = GameData.getAllData<TowerRecipeData>();
        // Only recipes with syntheticConditions 0 are checked. The first whose partsMainID
        // contains the gem ID writes its title and stops the loop. Each non-matching one writes
        // the getText("99") text, so that text remains if nothing matches. If no recipe has
        // condition 0, the earlier text stays.
        foreach (TowerRecipeData t in towerRecipeData)
        {
            if (t.syntheticConditions == 0)
            {
                if (t.partsMainID.Contains(gem.ID))
                {
                    synthesis.text = GameData.getText("98") + t.Title;
                    break;
                }
                synthesis.text = GameData.getText("98") + GameData.getText("99");
            }
        }
        // Recomputes the same capped tier for the star bar, three tiers per star, each adding 0.3
        // or 0.4 of a star. For example, 57 kills is tier 5, giving fills of 1, 0.6 and 0.
        killTier = gem.TotalKill / 10;//詳細資訊顯示等級
        if (killTier > 9)
        {
            killTier = 9;
        }
        switch (killTier)
        {
            case 0:
                {
                    this.star1[0].fillAmount = 0f;
                    this.star1[1].fillAmount = 0f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 1:
                {
                    this.star1[0].fillAmount = 0.3f;
                    this.star1[1].fillAmount = 0f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 2:
                {
                    this.star1[0].fillAmount = 0.6f;
                    this.star1[1].fillAmount = 0f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 3:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 0f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 4:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 0.3f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 5:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 0.6f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 6:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 1f;
                    this.star1[2].fillAmount = 0f;
                    break;
                }
            case 7:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 1f;
                    this.star1[2].fillAmount = 0.3f;
                    break;
                }
            case 8:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 1f;
                    this.star1[2].fillAmount = 0.6f;
                    break;
                }
            case 9:
                {
                    this.star1[0].fillAmount = 1f;
                    this.star1[1].fillAmount = 1f;
                    this.star1[2].fillAmount = 1f;
                    break;
                }
        }
        // Runs last so the mode label reflects the gemstone just stored.
        AttackModeDisplay();
    }
    //攻击模式切换事件
    public void AttackModeModify()
    {
        // Cycles the stored gem's mode in the fixed order 默认, 攻击最前, 攻击最后, 攻击血量最大, 攻击血量最小, then
        // back to 默认. It writes each label with the same text IDs, 367 to 371, that
        // AttackModeDisplay uses. The click sound plays even when no gem is stored.
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (gemstone != null)
        {
            switch (gemstone.gemAttackMode)
            {
                case GemAttackMode.默认:
                    {
                        gemstone.gemAttackMode = GemAttackMode.攻击最前;
                        attackMode.text = GameData.getText("368");
                        break;
                    }
                case GemAttackMode.攻击最前:
                    {
                        gemstone.gemAttackMode = GemAttackMode.攻击最后;
                        attackMode.text = GameData.getText("369");
                        break;
                    }
                case GemAttackMode.攻击最后:
                    {
                        gemstone.gemAttackMode = GemAttackMode.攻击血量最大;
                        attackMode.text = GameData.getText("370");
                        break;
                    }
                case GemAttackMode.攻击血量最大:
                    {
                        gemstone.gemAttackMode = GemAttackMode.攻击血量最小;
                        attackMode.text = GameData.getText("371");
                        break;
                    }
                case GemAttackMode.攻击血量最小:
                    {
                        gemstone.gemAttackMode = GemAttackMode.默认;
                        attackMode.text = GameData.getText("367");
                        break;
                    }
            }
        }
    }
    //攻击模式显示更新
    void AttackModeDisplay()
    {
        // Only reads the mode; the text IDs here must stay aligned with those in AttackModeModify.
        if (gemstone != null)
        {
            switch (gemstone.gemAttackMode)
            {
                case GemAttackMode.默认:
                    {
                        attackMode.text = GameData.getText("367");
                        break;
                    }
                case GemAttackMode.攻击最前:
                    {
                        attackMode.text = GameData.getText("368");
                        break;
                    }
                case GemAttackMode.攻击最后:
                    {
                        attackMode.text = GameData.getText("369");
                        break;
                    }
                case GemAttackMode.攻击血量最大:
                    {
                        attackMode.text = GameData.getText("370");
                        break;
                    }
                case GemAttackMode.攻击血量最小:
                    {
                        attackMode.text = GameData.getText("371");
                        break;
                    }
            }
        }
    }
    //关闭貺石信息的面板页面
    public void ClosePanel()
    {
        // Requires informationDisplay to have stored a gem, since gemstone.isSynthesis is read
        // below.
        gc.cm.prohibitZoomLens = false;
        gc.uic.OpenButtonGroup(displayArraya);
        if (gemstone.isSynthesis)
        {
            gc.uic.CompositeButtonCreation(gemstone);
        }
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }
}
