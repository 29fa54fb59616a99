/*
 * Fills a scroll list with one prefab per achievement record and empties it again. EstablishAchPre
 * makes three passes over the same data, so claimable entries come first, then unfinished ones,
 * then the rest. The achs and achIDs lists hold what has been placed. OpenPanel builds the list
 * before showing the panel, ClosePanel destroys the entries before hiding it, and
 * DestructionAchPre tears the list down and rebuilds it in place. Each Achievement entry gets a
 * reference back to this panel plus the gemstone and UI controllers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour
{
    public GameObject Presupposition;                          //预设体
    public GemstoneController gc;                              //宝石控制器
    public GameObject content;                                 //预设体容器
    public Image maskPanel;                                    //遮罩
    public UIMainController umc;                               //UI控制器
    /// <summary>
    /// 建立预制体
    /// </summary>
    public void EstablishAchPre()
    {
        // Both lists are read once and reused by all three passes below.
        List<AchievementData> achievementDatas = GameData.getAllData<AchievementData>();        
        UserData userData = GlobalManager.getUserData();             
            // First pass: finished but not yet received, shown with status 2. This pass does not
            // consult achIDs, so both lists must already be empty when a build starts.
            foreach (AchievementData a in achievementDatas)
            {               
                if (userData.Achievementfinishs.Contains(a.ID)&&!userData.AchievementReceives.Contains(a.ID))
                {
                    GameObject preAch =Instantiate(Presupposition);
                    preAch.transform.SetParent(content.transform);
                    // SetParent keeps the world transform by default, which can change the scale
                    // under the canvas; resetting to one keeps the prefab at its authored size.
                    preAch.transform.localScale = Vector3.one;
                    Achievement ach = preAch.GetComponent<Achievement>();
                    ach.achName.text = a.Name;
                    ach.achIntr.text = a.Introduce;
                    ach.achPrice.text = a.Price.ToString();
                    ach.achPriceImage.text = a.Price.ToString();
                    ach.ID = a.ID;
                    ach.ap = this;
                    ach.gc = gc;
                    ach.umc = umc;
                    ach.price = a.Price;
                    ach.AchieStatus(2);

                    // achIDs records every placed ID so later passes skip it.
                    achs.Add(ach);
                    achIDs.Add(ach.ID);
                }              
            }
            // Second pass: not finished, shown with status 1.
            foreach (AchievementData a in achievementDatas)
            {
                if (!userData.Achievementfinishs.Contains(a.ID) && !achIDs.Contains(a.ID))
                {
                    GameObject preAch = Instantiate(Presupposition);
                    preAch.transform.SetParent(content.transform);
                    preAch.transform.localScale = Vector3.one;
                    Achievement ach = preAch.GetComponent<Achievement>();
                    ach.achName.text = a.Name;
                    ach.achIntr.text = a.Introduce;
                    ach.achPrice.text = a.Price.ToString();
                    ach.achPriceImage.text = a.Price.ToString();
                    ach.ID = a.ID;
                    ach.ap = this;
                    ach.gc = gc;
                    ach.umc = umc;
                    ach.price = a.Price;
                    ach.AchieStatus(1);

                    achs.Add(ach);
                    achIDs.Add(ach.ID);
                }
            }

           // Third pass: whatever no earlier pass placed, which is finished and already received,
           // shown with status 3.
           foreach (AchievementData a in achievementDatas)
            {
                if (!achIDs.Contains(a.ID))
                {
                    GameObject preAch = Instantiate(Presupposition);
                    preAch.transform.SetParent(content.transform);
                    preAch.transform.localScale = Vector3.one;
                    Achievement ach = preAch.GetComponent<Achievement>();
                    ach.achName.text = a.Name;
                    ach.achIntr.text = a.Introduce;
                    ach.achPrice.text = a.Price.ToString();
                    ach.achPriceImage.text = a.Price.ToString();
                    ach.ID = a.ID;
                    ach.ap = this;
                    ach.gc = gc;
                    ach.umc = umc;
                    ach.price = a.Price;
                    ach.AchieStatus(3);

                    achs.Add(ach);
                    achIDs.Add(ach.ID);
                }
            }          
                
        // Each entry is given 130 units of height; for example, 7 entries make the content 910
        // tall so the scroll area fits them.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0,achs.Count*130);                            
    }
    /// <summary>
    /// 销毁预制体
    /// </summary>
    public void DestructionAchPre()
    {                      
            // Clearing both lists before rebuilding avoids duplicate entries from the first pass.
            foreach (Achievement item in achs)
            {
                Destroy(item.gameObject);
            }
            achs.Clear();
            achIDs.Clear();
            EstablishAchPre();       
    }
    /// <summary>
    /// 销毁预制体,但不建立
    /// </summary>
    public void DestructionAchPrePanel()
    {
        foreach (Achievement item in achs)
        {
            Destroy(item.gameObject);
        }
        achs.Clear();
        achIDs.Clear();       
    }

    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        EstablishAchPre();
        this.gameObject.SetActive(true);
    }
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        DestructionAchPrePanel();               
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Entries currently on screen; destroyed and cleared together with achIDs.
    /// </summary>
    List<Achievement> achs = new List<Achievement>();             //成就列表
    [System.NonSerialized]
    public List<int> achIDs = new List<int>();

}
