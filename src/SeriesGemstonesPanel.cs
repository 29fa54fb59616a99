/*
 * Builds one row per gem series under Content and fills each row's name, count and bonus texts
 * from the gems the player holds. Start clones the sp template once per GemSeriesData entry.
 * SeriesObtainData compares row ser of gc.serGemIDs with the series' gem list, highlights the held
 * gems and picks the text for the 4-gem or 8-gem threshold. OnEnable refreshes every row, so
 * reopening the panel shows current holdings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//宝石系列加成界面
public class SeriesGemstonesPanel : MonoBehaviour
{
    public SerPres sp;
    public Transform Content;
    List<SerPres> sps = new List<SerPres>();
    public GemstoneController gc;
    List<int> serIDs = new List<int>();
    // Start is called before the first frame update
    void Start()
    {
        List<GemSeriesData> Datas = GameData.getAllData<GemSeriesData>();
        for (int i = 0;i< Datas.Count;i++)
        {
            SerPres obj = Instantiate(sp);
            // The series ID is the list index plus one, so row i shows series i+1.
            SeriesObtainData(i+1,obj.nameSer,obj.numberSer, obj.InforSer);
            obj.transform.SetParent(Content);
            sps.Add(obj);
        }
    }
    public void SeriesObtainData(int ser,Text name,Text number,Text infor)
    {
        // serIDs is shared scratch state; clearing it keeps each call to the held IDs of one
        // series.
        serIDs.Clear();
        GemSeriesData Data = GameData.getSingleData<GemSeriesData>(ser);

        // Reads the held slots from row ser of gc.serGemIDs, which is GemSeriesCound wide (0 until RefreshSeriesAddition runs).
        for(int j = 0;j< GlobalManager.GemSeriesCound;j++)
        {
            serIDs.Add(gc.serGemIDs[ser,j]);
        }

        string text = Data.GemSeriesName + ":";
        //名字的判定
        int colorCount = 0;
        // colorCount counts the series gems whose ID is in the held row. For example, 5 matches
        // shows 5/8 and the 4-gem bonus.
        for (int i =0; i< Data.SeriesGemIDs.Length;i++)
        {
            if(serIDs.Contains(Data.SeriesGemIDs[i]))
            {
                text = text + "<color=#FF5A39>" + Data.SeriesGemCodes[i] + "</color>";
                ++colorCount;
            }
            else
            {
                text = text + Data.SeriesGemCodes[i];
            }
            if(i<Data.SeriesGemIDs.Length-1)
            {
                text = text + ",";
            }
        }
        name.text = text;
        //数量的判定
        if (colorCount < 4)
        {
            text = GameData.getText("295") + "<color=#FF5A39>" + colorCount + "</color>" + "/4";
        }
        if (colorCount >=4)
        {
            text = GameData.getText("295")+ "<color=#FF5A39>" + colorCount + "</color>" + "/8";
        }
        number.text = text;
        //信息判定
        text = GameData.getText("296") + GameData.getText("294");
        if(colorCount>=4)
        {
            text = GameData.getText("296")+string.Format(GameData.getText("291"), Data.SeriesHurt[0] * 100f);
        }
        // The 8-gem text replaces the 4-gem text instead of adding to it.
        if(colorCount>= 8)
        {
            text = GameData.getText("296") + string.Format(GameData.getText("293"), Data.ALLHurt[1] * 100f);
        }
        infor.text = text;
    }
    public void SeriesRefreshData()
    {
        for (int i = 0; i < sps.Count; i++)
        {
            SeriesObtainData(i + 1, sps[i].nameSer, sps[i].numberSer, sps[i].InforSer);
        }
    }
    void OnEnable()
    {
        // On first activation this runs before Start, while sps is still empty, so nothing is
        // refreshed until Start fills the rows.
        SeriesRefreshData();
    }
    public void OpenPanel()
    {
        this.gameObject.SetActive(true);
    }
    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
}
