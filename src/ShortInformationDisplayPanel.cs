/*
 * Holds the text fields of a short gem information display and hides its gem sub-panel each time
 * the component is enabled or ClosePanel is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShortInformationDisplayPanel : MonoBehaviour {
	//宝石名称
	public Text gemName;
	//攻击
	public Text gemAttack;
	//攻速
	public Text gemattSp;
	//宝石类型
	public Text gemType;
	//高级减产配方
	public Text degradedSynthesis;
	//能否合成
	public Text synthesizable;
	//低级合成升级宝石、
	public Text upgradedSynthesis;
	//额外技能
	public Text gemSkill;

	public GameObject gemsPanel;
	 
	
	public void ClosePanel()
	{
		gemsPanel.SetActive(false);
	}
 

	void OnEnable()
	{
		ClosePanel();
	}
}
