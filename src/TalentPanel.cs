/*
 * A Unity panel that builds one Talent node per TalentData record and copies the saved user data
 * onto those nodes and the equipment slots: currencies, talent levels and unlock states, and each
 * slot's state and assigned talent ID. It writes back to the save only when a talent is equipped.
 * OnEnable shows the currencies and refreshes the slots, builds the nodes only while the list is
 * empty, then refreshes the talents, which refreshes the slots again. Node i is paired with saved
 * entry i, so the order of GameData records must match the saved arrays. A recycling-mode flag is
 * pushed to every node and cleared on close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalentPanel : MonoBehaviour
{
    /// <summary>
    /// UI控制器
    /// </summary>
    public UIController uic;

    [Header("天赋预设体")]
    public Talent talentPres;

    [Header("节点")]
    public GameObject content;

    [Header("天赋介绍面板")]
    public Image talentIntroducePanel;

    [Header("天赋名字")]
    public Text talentName;

    [Header("天赋图标")]
    public Image talentIcon;

    [Header("天赋本级加成")]
    public Text talentSameAdd;

    [Header("天赋下级加成")]
    public Text talentSuboAdd;

    [Header("装备集合")]
    public List<Equipment> equipmentCollection = new List<Equipment>(); 

    [Header("UI面板")]
    public UIMainController umc;

    [Header("终控制")]
    public GemstoneController gc;

    [Header("绿叶货币数量")]
    public Text bones;

    [Header("钻石货币数量")]
    public Text gems;

    [Header("天赋回收显示")]
    public Text recyclingDisplay;

    /// <summary>
    /// 天赋节点集合
    /// </summary>
    List<Talent> talents = new List<Talent>();

    /// <summary>
    /// 天赋回收状态
    /// </summary>
    bool isRecylingType;

    /// <summary>
    /// Saved level of the talent last shown in the introduce panel, set by OpenIntroducePanel.
    /// </summary>
    int talentLevel;

    void OnEnable()
    {
        var ud = GlobalManager.getUserData();
        bones.text = ud.CurrencyBone.ToString();
        gems.text = ud.CurrencyGem.ToString();
        RefreshEquipment();
        // Nodes are built on the first enable only; later enables reuse them instead of adding
        // duplicates.
        if (talents.Count == 0)
        {
            EstablishTalent();
        }
        RefreshTalent();
    }

    /// <summary>
    /// 建立天赋节点
    /// </summary>
    public void EstablishTalent()
    {
        foreach(var item in GameData.getAllData<TalentData>())
        {
            Talent talent = Instantiate(talentPres);
            talent.talentData = item;
            talent.transform.SetParent(content.transform,false);
            talent.transform.localScale = Vector3.one;
            talent.talentPanel = this;
            talent.talentIcon.sprite = Resources.Load(item.ComAddress, typeof(Sprite)) as Sprite;
            talents.Add(talent);
            foreach (var equi in equipmentCollection)
            {
                // The slot's talent ID is zero-based against the one-based data ID, the same
                // offset as ud.talents[td.ID - 1]: slot ID 0 links to data ID 1. The slot IDs were
                // loaded from the save by RefreshEquipment in OnEnable before this runs.
                if (equi.equipmentTalentID + 1 == item.ID)
                {
                    equi.talent = talent;
                    break;
                }
            }
        }
        // Height uses rows of four, rounded up: 10 talents gives 2 + 1 = 3 rows, so 3 * 290 + 25 =
        // 895.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (talents.Count / 4 + (talents.Count % 4 > 0 ? 1 : 0)) * 290 + 25);
    }

    /// <summary>
    /// 刷新天赋
    /// </summary>
    public void RefreshTalent()
    {
        var ud = GlobalManager.getUserData();
        for (int i = 0; i < talents.Count; i++)
        {
            // The saved talents and talentsState arrays need at least as many entries as there are
            // nodes.
            talents[i].talentLevel = ud.talents[i];
            talents[i].talentUnlockState = ud.talentsState[i];
            talents[i].RefreshTalent();
        }
        RefreshEquipment();
    }

    /// <summary>
    /// 刷新装备状态
    /// </summary>
    public void RefreshEquipment()
    {
        var ud = GlobalManager.getUserData();
        for (int i = 0; i < equipmentCollection.Count; i++)
        {
            var equipment = equipmentCollection[i];
            // The saved slot arrays are read by slot index and need at least as many entries as
            // equipmentCollection.
            equipment.equipmentState = ud.EquiTalentsState[i];
            equipment.equipmentTalentID = ud.EquiTalents[i];
            equipment.RefreshEquipment();
        }
        // The game mode display is refreshed together with the slots.
        umc.gameModeChoiceDisplay(ud.GameMode);
    }

    /// <summary>
    /// 刷新绿叶数量
    /// </summary>
    public void RefreshBones()
    {
        var ud = GlobalManager.getUserData();
        bones.text = ud.CurrencyBone.ToString();
        gems.text = ud.CurrencyGem.ToString();
    }

    /// <summary>
    /// 打开天赋面板
    /// </summary>
    public void OpenPanel()
    {
        // Element 5 of cuttingAudios is the click sound shared by the open, close and recycle
        // actions.
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(true);
    }
    /// <summary>
    /// 关闭天赋面板
    /// </summary>
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
        // Closing leaves recycling mode, so the panel reopens in normal mode with the off label,
        // text 364.
        isRecylingType = false;
        recyclingDisplay.text = GameData.getText("364");
        foreach (var talent in talents)
        {
            talent.TalentRecoveryDisPlay(isRecylingType);
        }
    }

    /// <summary>
    /// 装备天赋
    /// </summary>
    public void EquipTalent(int id, Talent talent)
    {
        int filledCount = 0;
        var ud = GlobalManager.getUserData();
        // Only slots in state 1 (free) are considered. The inner loop saves into the first saved
        // index whose state is 1, and the first free Equipment receives the talent. Both match
        // when the slot states were last loaded from the save. With no free slot, nothing is
        // saved.
        foreach(var equi in equipmentCollection)
        {
            if (equi.equipmentState == 1)
            {
                for (int i = 0; i < ud.EquiTalents.Length; i++)
                {
                    // filledCount becomes nonzero after the first match, so at most one free slot (state
                    // 1) is filled per call and later matches are skipped.
                    if (ud.EquiTalentsState[i] == 1 && filledCount == 0)
                    {
                        // State 2 marks the slot as filled, and talentsState[id] set to 2 marks
                        // the talent as equipped.
                        ud.EquiTalentsState[i] = 2;
                        ud.talentsState[id] = 2;
                        ud.EquiTalents[i] = id;
                        equi.talent = talent;
                        GlobalManager.saveUserData(ud);
                        filledCount++;
                    }
                }
            }
        }
        // Reloads the slots from the saved data so they show the new assignment.
        RefreshEquipment();
    }

    public void OpenIntroducePanel(TalentData td)
    {
        var ud = GlobalManager.getUserData();
        // The level is used as a one-based count. The current bonus is index talentLevel-1 and the
        // next is talentLevel. At level 0 the current text falls to text 99. At level 1, index 0
        // is current and index 1 is next. At the top level, the next text falls to text 99.
        talentLevel = ud.talents[td.ID - 1];
        talentIntroducePanel.gameObject.SetActive(true);
        // Text 356 is a format string that receives the level count.
        talentName.text = td.Title + string.Format(GameData.getText("356"), td.LevelCount);
        talentIcon.sprite = Resources.Load(td.ComAddress, typeof(Sprite)) as Sprite;
        talentSameAdd.text = TalentIntroduce(td, talentLevel-1);
        talentSuboAdd.text = GameData.getText("309") + TalentIntroduce(td, talentLevel);
    }

    /// <summary>
    /// 天赋描述
    /// </summary>
    /// <param name="td">目标</param>
    /// <param name="leve">目标等级</param>
    /// <returns>内容</returns>
    string TalentIntroduce(TalentData td,int leve)
    {
        // Valid indices run from 0 to LevelCount-1; any other value returns text 99.
        if (leve > -1 && leve < td.LevelCount)
        {
            string description = "";
            // objs has one slot per category, but N entries fill nothing, so i packs the filled
            // values in order for {0}, {1} and so on in Description. Slots left unfilled at the
            // end stay null.
            object[] objs = new object[td.attributeCategory.Length];
            int i = 0;
            if (td.geniusCategory == GeniusCategory.Basics)
            {
                for (int j = 0; j < td.attributeCategory.Length; j++)
                {
                    switch (td.attributeCategory[j])
                    {
                        case TalentAttributeCategory.N:
                            break;
                        case TalentAttributeCategory.I:
                            objs[i] = td.GradeAddition[leve];
                            i++;
                            break;
                        case TalentAttributeCategory.F:
                            if(td.GradeAdditionIncidental != null && td.GradeAdditionIncidental.Length != 0)
                            {
                                objs[i] = td.GradeAdditionIncidental[leve] * 100f;
                            }
                            else
                            {
                                objs[i] = td.GradeAddition[leve] * 100f;
                            }
                            i++;
                            break;
                        default:
                            break;
                    }
                }
                description = string.Format(td.Description, objs);
            }
            else
            {
                for (int j = 0; j < td.attributeCategory.Length; j++)
                {
                    switch (td.attributeCategory[j])
                    {
                        case TalentAttributeCategory.N:
                            break;
                        case TalentAttributeCategory.I:
                            // Other talents scale linearly with the level. AbilityAdd is indexed
                            // by the category position j, not by i. With AbilityAdd[j] = 0.02 and
                            // leve 2, an F entry gives 0.02 * 3 * 100 = 6.
                            objs[i] = td.AbilityAdd[j] * (leve + 1);
                            i++;
                            break;
                        case TalentAttributeCategory.F:
                            objs[i] = td.AbilityAdd[j] * (leve + 1) * 100f;
                            i++;
                            break;
                        default:
                            break;
                    }
                }
                description = string.Format(td.Description, objs);
            }
            return description;
        }
        return GameData.getText("99");
    }

    public void CloseIntroducePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        talentIntroducePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 天赋回收
    /// </summary>
    public void TalentRecovery()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Toggles the mode; text 347 is the label shown while recycling is on, and text 364 while
        // it is off.
        if (isRecylingType)
        {
            isRecylingType = false;
            recyclingDisplay.text = GameData.getText("364");
        }
        else
        {
            isRecylingType = true;
            recyclingDisplay.text = GameData.getText("347");
        }
        // Every node is told the new mode so its recycle display matches.
        foreach (var talent in talents)
        {
            talent.TalentRecoveryDisPlay(isRecylingType);
        }
    }
}
