/*
 * Shows a panel of conversion choices for one gem level and swaps the gem on the currently
 * selected floor tile. DisplayPanel activates the panel, destroys the previous option objects and
 * rebuilds them from the transformation table row for the given id, with one instantiated option
 * per gem ID in that row. Each option keeps a reference back to this panel and its gem ID.
 * RemoveGems and CreatingGems both act on the static GemstoneController.groundCurrent floor and
 * keep gc.gemstone in step with the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TransformationPanel : MonoBehaviour
{
    /// <summary>
    /// Holds the options built by the last Establish call; Destruction empties it.
    /// </summary>
    private List<ConversionPresupposition> cps = new List<ConversionPresupposition>();//已生成的转化选项
    public ConversionPresupposition cp;//生成的宝石预制体
    public GameObject content;//生成宝石的父对象
    public GemstoneController gc;//宝石生成控制脚本

    /// <summary>
    /// 显示转化面板
    /// </summary>
    public void DisplayPanel(int gemLevID)
    {
        gameObject.SetActive(true);
        // Destroy is deferred to the end of the frame, but the list is cleared at once, so the
        // rebuild below starts from an empty list.
        Destruction();//每次显示清理之前的Gem对象
        Establish(gemLevID);//传入id初始化表
    }

    /// <summary>
    /// 关闭转化面板
    /// </summary>
    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 清空
    /// </summary>
    public void Destruction()
    {
        for (int i = 0; i < cps.Count; i++)
        {
            Destroy(cps[i].gameObject);
        }

        cps.Clear();
    }

    /// <summary>
    /// 建立
    /// </summary>
    public void Establish(int gemleveID)
    {
        List<GemData> gemDatas = GameData.getAllData<GemData>();//读取宝石表
        TransformationData transformationData = GameData.getSingleData<TransformationData>(gemleveID);//传入gemLevID,读取变换表

        Sprite icon = null;//寻找贴图

        for (int i = 0; i < transformationData.DataInformation.Length; i++)
        {
            GemData gemData = GameData.getSingleData<GemData>(transformationData.DataInformation[i]);//读取出宝石对应指定位置的表格

            ConversionPresupposition option = Instantiate(cp, content.transform.position, Quaternion.identity);//生成
            // Passing false keeps the prefab's local layout under content instead of its world
            // position.
            option.transform.SetParent(content.transform, false);//设置父对象

            // The sprite is chosen by matching its name to the gem's Address field.
            icon = gc.uic.gemIcons.First(a => a.name == gemData.Address);//按名字查找对应贴图
            if (icon != null)
            {
                option.gemIcon.sprite = icon;
            }
            option.gemName.text = "[" + gemData.Code + "]" + gemData.Title;
            option.tfp = this;
            option.gdID = gemData.ID;
            cps.Add(option);
        }
    }

    /// <summary>
    /// 点击之后移除
    /// </summary>
    public void RemoveGems()
    {
        Floor f = GemstoneController.groundCurrent;
        Gemstone gemstone = f.gem.GetComponent<Gemstone>();

        gc.RemoveGemName(gemstone);
        gc.gemstone.Remove(gemstone);
        Destroy(f.gem);//在对应的方块上删除宝石
        f.StateChange(0);//0=正常；1=禁灰；2=已有宝石;3=禁用
    }

    /// <summary>
    /// 创建
    /// </summary>
    public void CreatingGems(int id)
    {
        UserData u = GlobalManager.getUserData();
        Gemstone newGemstone = gc.LocationGeneratesGemstones(id, GemstoneController.groundCurrent);
        // The new gem goes on the same floor that RemoveGems clears, and it is registered in
        // gc.gemstone, mirroring the Remove there.
        gc.gemstone.Add(newGemstone);
        gc.GuidancePreset(gc.uic.lines[0]);
        gc.RefreshGemstoneStatus(u.ISBuyingSlates);
    }
}
