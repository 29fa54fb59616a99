/*
 * Builds a three-page reference of gem recipes and gem series. Start creates one Formula per tower
 * recipe in gc.uic.towers. Recipes with syntheticType 0 go on page 0; all others go on page 1,
 * hidden at first. Every recipe is registered in gc.formulas. Start then creates one SerPres row
 * per GemSeriesData for page 2 and adds up a scroll height for each page. RefreshDisplayPage
 * switches pages by toggling these objects, the purchase tips and the tab styles, and sets the
 * content height. BuyingSlates and BuyingSeries spend 188 diamonds to set the saved unlock flags.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pairs a base gold cost with the label showing it, so RefreshData can redraw the cost with the
/// talent discount applied.
/// </summary>
public class EvolutionaryData
{
    public int gold;
    public Text goldText;
}
public class InformationPanel : MonoBehaviour
{
    /// <summary>
    /// Start clears this list; RefreshData rewrites the label of each entry.
    /// </summary>
    [System.NonSerialized]
    public List<EvolutionaryData> evolutionaryDatas = new List<EvolutionaryData>();
    /// <summary>
    /// Reset to 0 each time PageDisplay opens the panel.
    /// </summary>
    [System.NonSerialized]
    public float gemEvoluNumber;
    public Formula formula;
    public GameObject content;
    public GemstoneController gc;
    public Evolution evolution;
    public Sprite formatSprite;
    public Sprite formatCancel;
    public Image scrollView;
    public Text bannerCon;
    public SerPres sp;
    public List<Image> tipsCons = new List<Image>();
    public List<Image> buttons = new List<Image>();
    public List<Text> buttonTexts = new List<Text>();
    /// <summary>
    /// Content heights for pages 0, 1 and 2, summed in Start and indexed by page id in
    /// RefreshDisplayPage.
    /// </summary>
    private float[] formulaLength = new float[3];
    /// <summary>
    /// Series rows in GemSeriesData order, so row i shows series id i + 1.
    /// </summary>
    private List<SerPres> sps = new List<SerPres>();
    /// <summary>
    /// Scratch list that SeriesObtainData clears and refills for each series.
    /// </summary>
    private List<int> serIDs = new List<int>();
    private void Start()
    {
        // The page 0 tab starts highlighted, matching the page 0 recipes and height set below.
        ButtonColorDisplay(0);
        GemData gemd = null;
        Sprite spr = null;
        evolutionaryDatas.Clear();
        GlobalManager.getUserData();
        for (int i = 0; i < gc.uic.towers.Count; i++)
        {
            TowerRecipeData tr = gc.uic.towers[i];
            if (tr.syntheticType == 0)
            {
                Formula fra = Instantiate(formula);
                gemd = GameData.getSingleData<GemData>(tr.GemDataID);
                fra.gemName.text = gemd.Title;
                fra.gemDesc.text = gemd.desc;
                // First needs a sprite whose name equals the gem's Address; if none matches it
                // throws, and the rest of Start does not run.
                spr = gc.uic.gemIcons.First(a => a.name == gemd.Address);
                if (spr != null)
                {
                    fra.gemIcon.sprite = spr;
                }
                fra.levelGold = gemd.levelGold;
                fra.ifp = this;
                fra.gc = gc;
                fra.transform.localScale = Vector3.one;
                fra.transform.SetParent(content.transform,false);
                fra.gemID = tr.ID;
                // Only page 0 recipes get levelGold and an InformationDisplay call.
                fra.InformationDisplay();
                fra.formualType = tr.syntheticConditions;
                fra.formualCategory = 0;
                foreach (int parentID in tr.partsMainID)
                {
                    GemData gemdp=GameData.getSingleData<GemData>(parentID);
                    fra.compoundFormulaS.Add(gemdp);
                }
                fra.RenewalSyntheticFormula(gc.totalSumgemstone);
                // Each page 0 recipe adds 260 plus 95 per evolution step to the page height, so
                // evolutionNumber 2 adds 450.
                formulaLength[0] += 260 + fra.evolutionNumber*95;
                gc.formulas.Add(fra);
            }
            else
            {
                Formula fra = Instantiate(formula);
                gemd = GameData.getSingleData<GemData>(tr.GemDataID);
                fra.gemName.text = gemd.Title;
                fra.gemDesc.text = gemd.desc;
                spr = gc.uic.gemIcons.First(a => a.name == gemd.Address);
                if (spr != null)
                {
                    fra.gemIcon.sprite = spr;
                }
                fra.ifp = this;
                fra.gc = gc;
                fra.transform.localScale = Vector3.one;
                fra.transform.SetParent(content.transform,false);
                fra.gemID = tr.ID;
                fra.formualType = tr.syntheticConditions;
                fra.formualCategory = 1;
                // With assistedSynthesis 0 only the main parts are listed; any other value also
                // fills comAssisteds from partsAuxiliaryID.
                if (tr.assistedSynthesis == 0)
                {
                    foreach (int parentID in tr.partsMainID)
                    {
                        GemData gemdp = GameData.getSingleData<GemData>(parentID);
                        fra.compoundFormulaS.Add(gemdp);
                    }
                }
                else
                {
                    foreach (int parentID in tr.partsMainID)
                    {
                        GemData gemdp = GameData.getSingleData<GemData>(parentID);
                        fra.compoundFormulaS.Add(gemdp);
                    }
                    foreach (int parentID in tr.partsAuxiliaryID)
                    {
                        GemData gemdp = GameData.getSingleData<GemData>(parentID);
                        fra.comAssisteds.Add(gemdp);
                    }
                }
                fra.RenewalSyntheticFormula(gc.totalSumgemstone);
                // Each page 1 recipe adds a fixed 240 and starts hidden, because page 0 is shown
                // first.
                formulaLength[1] += 240;
                fra.gameObject.SetActive(false);
                gc.formulas.Add(fra);
            }
        }
        // The content starts at the page 0 height to match the page shown.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, formulaLength[0]);
        DisplayRecipeContent(false, false);
        bannerCon.text = GameData.getText("59");
        List<GemSeriesData> seriesDatas=GameData .getAllData <GemSeriesData >();
        for(int i=0;i<seriesDatas .Count;i++)
        {
            SerPres tSp = Instantiate(sp);
            // Series ids are 1-based, so row i is filled from series i + 1.
            SeriesObtainData(i + 1, tSp.nameSer, tSp.numberSer, tSp.InforSer);
            tSp.transform.SetParent(content.transform);
            tSp.transform.localScale = Vector3.one;
            // Each series row adds 170 to the page 2 height and stays hidden until page 2 is
            // chosen.
            formulaLength[2] += 170;
            tSp.gameObject.SetActive(false);
            sps.Add(tSp);
        }
        RefreshData();
    }
    private void OnEnable()
    {
        RefreshData();
    }
    public void RefreshData()
    {
        UserData userData = GlobalManager.getUserData();
        foreach (var evolutionaryData in evolutionaryDatas)
        {
            // The talent value is a fraction of the cost: the truncated share is subtracted, so
            // gold 200 with 0.03 shows 194.
            if (userData.talentsAdd[(int)TALENTS.Gem_Evolution_Cost_Save_3_percent] != 0)
            {
                int goldNumber = evolutionaryData.gold - (int)(evolutionaryData.gold * userData.talentsAdd[(int)TALENTS.Gem_Evolution_Cost_Save_3_percent]);
                evolutionaryData.goldText.text = goldNumber.ToString();
            }
            else
            {
                evolutionaryData.goldText.text = evolutionaryData.gold.ToString();
            }
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void SeriesObtainData(int ser,Text name,Text number,Text infor)
    {
        // Collects GlobalManager.GemSeriesCound gem IDs from row ser of gc.serGemIDs, then
        // highlights the series gems found among them.
        serIDs.Clear();
        GemSeriesData gemSeries = GameData.getSingleData<GemSeriesData>(ser);
        for (int i = 0; i < GlobalManager.GemSeriesCound; i++)
        {
            serIDs.Add(gc.serGemIDs[ser,i]);
        }
        string conText = gemSeries.GemSeriesName + ":";
        int count = 0;
        for (int j=0; j < gemSeries.SeriesGemIDs.Length; j++)
        {
            // Codes of matching gems are wrapped in a color tag, and count tracks how many
            // matched.
            if(serIDs .Contains (gemSeries .SeriesGemIDs [j]))
            {
                conText += "<color=#FF5A39>"+gemSeries.SeriesGemCodes[j]+"</color>";
                count++;
            }
            else
            {
                conText += gemSeries.SeriesGemCodes[j]; 
            }
            if(j<gemSeries .SeriesGemIDs .Length -1)
            {
                conText += ",";
            }
        }
        name.text = conText;
        // Progress is shown out of 4 until 4 gems match, then out of 8.
        if (count < 4)
        {
            conText = GameData.getText("295") + "<color=#FF5A39>" + count + "</color>/4";
        }
        if (count >= 4)
        {
            conText = GameData.getText("295") + "<color=#FF5A39>" + count + "</color>/8";
        }
        number.text = conText;
        // Below 4 matches the default text is shown. At 4 or more it shows the four-piece bonus
        // from SeriesHurt[0] times 100, so 0.1 reads as 10. At 8 or more that is replaced by the
        // text built from ALLHurt[1] times 100.
        conText = GameData.getText("296")+GameData.getText("294");
        if (count >= 4)
        {
            conText =GameData.getText("296")+string.Format(GameData.getText("291"), gemSeries.SeriesHurt[0] * 100);
        }
        if (count >= 8)
        {
            conText =GameData.getText("296")+string.Format(GameData.getText("293"), gemSeries.ALLHurt[1] * 100);
        }
        infor.text = conText;
    }
    /// <summary>
    /// 页面显示
    /// </summary>
    public void PageDisplay()
    {
        // The net effect is that camera zoom is blocked while the panel is open; ClossPanel clears
        // the flag again.
        gc.cm.prohibitZoomLens = false;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        gc.cm.prohibitZoomLens = true;
        gemEvoluNumber = 0;
        if (gc.formulas.Count > 0)
        {
            // Recipes are redrawn against gc.totalSumgemstone, so they reflect the current gems
            // every time the panel opens.
            foreach (var recipe in gc.formulas)
            {
                recipe.RenewalSyntheticFormula(gc.totalSumgemstone);
            }
        }
        // Series rows are rebuilt on opening only after the series content has been bought.
        if (GlobalManager.getUserData().ISBuyingSeries == 1)
        {
            SeriesRefreshData();
        }
    }
    /// <summary>
    /// 刷新显示
    /// </summary>
    /// <param name="pargeId"></param>
    public void RefreshDisplayPage(int pargeId)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // All series rows are hidden first; only page 2 shows them again.
        if (sps.Count > 0)
        {
            foreach (var seriesPreset in sps)
            {
                seriesPreset.gameObject.SetActive(false);
            }
        }
        switch (pargeId)
        {
            case 0:
                DisplayRecipeContent(false, false);
                if (gc.formulas.Count > 0)
                {
                    foreach (var recipe in gc.formulas)
                    {
                        if (recipe.formualCategory == 0)
                        {
                            recipe.gameObject.SetActive(true);
                        }
                        else
                        {
                            recipe.gameObject.SetActive(false);
                        }
                    }
                }
                bannerCon.text = GameData.getText("59");
                break;
            case 1:
                // Page 1 shows the first purchase tip only while ISBuyingSlates is 0.
                if (userData.ISBuyingSlates == 0)
                {
                    DisplayRecipeContent(true, false);
                }
                else
                {
                    DisplayRecipeContent(false, false);
                }
                if (gc.formulas.Count > 0)
                {
                    foreach (var recipe in gc.formulas)
                    {
                        if (recipe.formualCategory == 1)
                        {
                            recipe.gameObject.SetActive(true);
                        }
                        else
                        {
                            recipe.gameObject.SetActive(false);
                        }
                    }
                }
                bannerCon.text = GameData.getText("282");
                break;
            case 2:
                // Page 2 shows the second purchase tip only while ISBuyingSeries is 0, and hides
                // every recipe.
                if (userData.ISBuyingSeries == 0)
                {
                    DisplayRecipeContent(false, true);
                }
                else
                {
                    DisplayRecipeContent(false, false);
                }
                if (gc.formulas.Count > 0)
                {
                    foreach (var recipe in gc.formulas)
                    {
                        recipe.gameObject.SetActive(false);
                    }
                }
                if (sps.Count > 0)
                {
                    for(int i=0;i<sps.Count;i++)
                    {
                        sps[i].gameObject.SetActive(true);
                    }
                }
                bannerCon.text = GameData.getText("292");
                break;
        }
        // pargeId also indexes formulaLength and buttons, so only 0, 1 and 2 are valid.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, formulaLength[pargeId]);
        ButtonColorDisplay(pargeId);
    }
    public void SeriesRefreshData()
    {
        for(int i=0;i<sps.Count;i++)
        {
            SeriesObtainData(i + 1, sps[i].nameSer, sps[i].numberSer, sps[i].InforSer);
        }
    }
    /// <summary>
    /// 显示提示内容
    /// </summary>
    /// <param name="isfor"></param>
    /// <param name="isser"></param>
    public void DisplayRecipeContent(bool isfor,bool isser)
    {
        // tipsCons[0] is the page 1 purchase tip and tipsCons[1] the page 2 tip; other pages pass
        // false for both.
        tipsCons[0].gameObject.SetActive(isfor);
        tipsCons[1].gameObject.SetActive(isser);
    }
    /// <summary>
    /// 按钮颜色显示
    /// </summary>
    /// <param name="parID"></param>
    public void ButtonColorDisplay(int parID)
    {
        // Every tab is reset to the unselected sprite and muted text color, and then only the tab
        // at parID gets formatSprite and white text.
        foreach (var button in buttons)
        {
            button.sprite = formatCancel;
        }
        foreach (var buttonText in buttonTexts)
        {
            buttonText.color = new Color(0.772549f, 0.7490196f, 0.6705883f);
        }
        buttons[parID].sprite = formatSprite;
        buttonTexts[parID].color = new Color(1, 1, 1);
    }
    /// <summary>
    /// 购买板砖
    /// </summary>
    public void BuyingSlates()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        TipsUtils.ShowConifrmPanel(GameData.getText("279"), () =>
        {
            // The balance is read inside the confirm callback, so it is checked when the player
            // confirms; 188 is both the requirement and the amount deducted.
            if (gc.diamondsCoin >= 188)
            {
                GemDataUser.gemDataUser.DiamondsCoinDisPlay(-188);
                UserData userData = GlobalManager.getUserData();
                // The flag is saved so RefreshDisplayPage keeps the page 1 tip hidden from now on.
                userData.ISBuyingSlates = 1;
                GlobalManager.saveUserData(userData);
                DisplayRecipeContent(false, false);
                gc.uic.DisplayTips(GameData.getText("12"), 0);
            }
            else
            {
                // With too few diamonds nothing is bought and only a tip is shown.
                gc.uic.DisplayTips(GameData.getText("65"), 0);
            }
        }, () => { },true);
    }
    /// <summary>
    /// 购买系列卡片
    /// </summary>
    public void BuyingSeries()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        TipsUtils.ShowConifrmPanel(GameData.getText("279"), () =>
        {
            if (gc.diamondsCoin >= 188)
            {
                GemDataUser.gemDataUser.DiamondsCoinDisPlay(-188);
                UserData userData = GlobalManager.getUserData();
                userData.ISBuyingSeries = 1;
                GlobalManager.saveUserData(userData);
                DisplayRecipeContent(false, false);
                gc.uic.DisplayTips(GameData.getText("12"), 0);
                // After the series purchase the controller refreshes its gem data, and the rows
                // are rebuilt from it and shown.
                gc.GemRefreshInformation();
                PanelDisplayRefresh();
            }
            else
            {
                gc.uic.DisplayTips(GameData.getText("65"), 0);
            }
        }, () => { },true);
    }
    public void PanelDisplayRefresh()
    {
        if (sps.Count > 0)
        {
            // Rows are hidden first, then each is refilled from its series and shown again.
            for (int i = 0; i < sps.Count; i++)
            {
                sps[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < sps.Count; i++)
            {
                SeriesObtainData(i + 1, sps[i].nameSer, sps[i].numberSer, sps[i].InforSer);
                sps[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 页面关闭
    /// </summary>
    public void ClossPanel()
    {
        gc.cm.prohibitZoomLens = false;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }
}
