/*
 * On Start, builds one formula preset for each tower whose syntheticType is 1, filling it with its
 * GemData title, description, icon and part list, and growing the content height by 260 for each
 * preset. PageDisplay reopens the panel and reruns each formula's availability check against
 * gc.totalSumgemstone.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SlateFormulaPanel : MonoBehaviour
{
	//预设体
	public SlateFormulaPreset sfp;
	//板子
	public GameObject content;
	public GemstoneController gc;

	[System.NonSerialized]
	public float gemEvoluNumber;

	void Start()
	{
		GemData gemData = null;

		Sprite icon = null;
		for (int i = 0; i < gc.uic.towers.Count; i++)//合成表预设
		{
			//当为合成板是显示
			if (gc.uic.towers[i].syntheticType == 1)
			{
				//配方预设
				SlateFormulaPreset preset = Instantiate(this.sfp);
				//通过数据ID获取数据表ID宝石配方ID
				gemData = GameData.getSingleData<GemData>(gc.uic.towers[i].GemDataID);
				//通过合成表ID获取显示名称并赋值
				//板子制作信息
				preset.slateFormulaName.text = gemData.Title;
				//通过合成表ID获取显示详细信息并赋值
				//板子制作信息
				preset.slateFormulaInifor.text = gemData.desc;
				//匹配宝石制作的图片至配方预设
				icon = gc.uic.gemIcons.FirstOrDefault(a => a.name == gemData.Address);
				// If no icon's name matches gemData.Address, the preset keeps its default sprite.
				if (icon != null)
				{
					preset.slateFormulaIcon.sprite = icon;
				}

				preset.gc = gc;
				//缩放御用
				preset.transform.localScale = Vector3.one;
				//显示为边框
				preset.transform.SetParent(content.transform, false);
				//宝石合成表ID
				preset.SlateID = gc.uic.towers[i].ID;
				//合成配方ID赋值
				//提取宝石数据
				foreach (var partID in gc.uic.towers[i].partsMainID)
				{
					//partID实际ID
					GemData part = GameData.getSingleData<GemData>(partID);
					// Each part ID from partsMainID is looked up as its own GemData, in list
					// order.
					preset.compoundFormulaS.Add(part);
				}
				//显示可以制作
				preset.RenewalSyntheticFormula(gc.totalSumgemstone);
				//打开碎片宽度
				gemEvoluNumber += 260f;
			}

		}
		//content面板宽度和赋值
		content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, gemEvoluNumber);
	}

	public void PageDisplay()
	{
		gc.cm.prohibitZoomLens = false;
		AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
		this.gameObject.SetActive(true);
		gc.cm.prohibitZoomLens = true;
		gemEvoluNumber = 0;
		//碎片制作表更新
		if (gc.formulas.Count > 0)
		{
			// Refreshes each entry in gc.formulas against the current gem totals; when the list is
			// empty, nothing is refreshed.
			foreach (var com in gc.formulas)
			{

				com.RenewalSyntheticFormula(gc.totalSumgemstone);
			}
		}

	}
	public void ClossPanel()
	{
		gc.cm.prohibitZoomLens = false;
		AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
		this.gameObject.SetActive(false);
	}
}
