/*
 * Builds a UI card for every row of the shop, stone, maze and ground data tables under one shared
 * content container, keeps the cards in one list per category, and shows one category at a time.
 * Start builds the commodity cards from every ShopData row, builds each skin list and the
 * green-leaf list once, and then reopens whatever page shopType already names. OpenTheStone and
 * PageInformationDisplay choose a category and go through DisplayRelevantCommodityGroups, which
 * hides every card, reactivates the chosen ones and returns their count; the caller then sizes the
 * content height to rows of four at 360 units each. Skin cards get state 1, 2 or 3 from the saved
 * user data's purchase lists and chosen IDs. CreatingGems is a variant of CreatingGolds that also
 * takes localized prices from a store controller and wires each card's purchase to the Purchaser.
 */
using System;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    //预设.
    public List<GameObject> Presets = new List<GameObject>();
    /// <summary>
    /// Commodity cards built from ShopData rows by CreatingGolds or CreatingGems; every row gets a
    /// card, and each display path filters them by their shopType.
    /// </summary>
    private List<Commodity> coms = new List<Commodity>();
    /// <summary>
    /// Skin and green-leaf card lists; Start builds each of them only while it is empty.
    /// </summary>
    private List<StoneSkin> stos = new List<StoneSkin>();
    private List<MazeSkin> mazs = new List<MazeSkin>();
    private List<GroundSkin> gros = new List<GroundSkin>();
    private List<GreenLeaf> gls = new List<GreenLeaf>();
    //界面名称
    public Text nameShopPanel;
    //判断进入界面.(默认先给-1)
    [System.NonSerialized]
    public int shopType = -1;
    /// <summary>
    /// Tab button images; OpenTheStone highlights indices 0 and 2 to 5, so the list needs at least
    /// six entries.
    /// </summary>
    public List<Image> shopButtonS = new List<Image>();
    [NonSerialized]
    public string colour = "<color=#D83E01FF>{0}</color>";
    //消息控制器
    public GemstoneController gc;
    /// <summary>
    /// Parent of every card; its RectTransform height is recomputed from the visible card count
    /// each time a page is shown.
    /// </summary>
    public GameObject content;
    //凝膜
    public Image maskPanel;
    public Text promptInformation;//提示信息

    /// <summary>
    /// Its BuyProductID becomes each card's purchase callback in CreatingGems.
    /// </summary>
    public Purchaser puc;
    //钻石数
    public Text gemsNumber;
    public Text leafNumber;
    public void Establish(IStoreController isc)
    {
    }



    private void Start()
    {
        // The loading overlay always starts hidden.
        lodingPanel.gameObject.SetActive(false);
        // Runs with no emptiness check and adds one card per ShopData row, including rows that
        // CreatingGreenLeaf also turns into leaf cards; the 绿叶 page shows only the leaf cards.
        CreatingGolds();
        if (stos.Count == 0)
        {
            CreatingStones();
        }
        if (mazs.Count == 0)
        {
            CreatingMaze();
        }
        if (gros.Count == 0)
        {
            CreatingGround();
        }
        if (gls.Count == 0)
        {
            CreatingGreenLeaf();
        }
        // The page opened before the first Start (0, 1, 3 to 7) is shown again now that its items exist;
        // any other value builds the items but leaves every one of them hidden.
        switch (shopType)
        {
            case 0:
                PageInformationDisplay(0);
                break;
            case 1:
                PageInformationDisplay(1);
                break;
            case 3:
                OpenTheStone(3);
                break;
            case 4:
            case 5:
            case 6:
            case 7:
                OpenTheStone(shopType);
                break;

        }
    }
    /// <summary>
    /// 打开商店
    /// </summary>
    /// <param name="shoptype"></param>
    public void OpenTheStone(int shoptype)
    {
        shopType = shoptype;
        // shopType is stored first so that a first activation can be reopened by Start. When
        // SetActive(true) below is the first activation, Start runs before the next frame, after
        // this method has counted cards in lists that may still be empty, and then it calls this
        // method again with the same value.
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(true);
        // For shoptype values outside 3 to 7, no card is toggled and number stays 0, so the
        // content height collapses to 0.
        int number = 0;
        switch (shoptype)
        {
            case 3:
                //显示宝石页面
                DisplaySelectionButton(0);
                number = DisplayRelevantCommodityGroups(ShopType.钻石);
                break;
            case 4:
                //显示石头结果页面
                DisplaySelectionButton(2);
                number = DisplayRelevantCommodityGroups(ShopType.石头);
                break;
            case 5:
                //显示迷宫页面
                DisplaySelectionButton(3);
                number = DisplayRelevantCommodityGroups(ShopType.迷宫);
                break;
            case 6:
                //地格
                DisplaySelectionButton(4);
                number = DisplayRelevantCommodityGroups(ShopType.地面);
                break;
            case 7:
                //显示绿叶界面
                DisplaySelectionButton(5);
                number = DisplayRelevantCommodityGroups(ShopType.绿叶);
                break;
        }
        // Height is the number of four-wide rows times 360. For example, 9 cards give 9/4 = 2 full
        // rows, and the remainder 1 adds a row, so the height is 3 × 360 = 1080.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ((number / 4) + ((number % 4) > 0 ? 1 : 0)) * 360);



    }
    //切换状态图
    public void ChangeStateCom(ShopType st)
    {
        // Each card is first reset to state 1, so a skin that no longer appears in the purchase
        // list falls back to it. Owned skins move to 2, and the owned skin matching the chosen ID
        // moves to 3. Other categories, including gems and leaves, are left untouched.
        var userData = GlobalManager.getUserData();
        switch (st)
        {
            case ShopType.石头:
                foreach (StoneSkin sos in stos)
                {
                    sos.StoneStatus(1);
                    if (DoesExist(userData.PurchaseStone, sos.paymentID))
                    {
                        sos.StoneStatus(2);
                        //如果当前选择
                        if (sos.paymentID == userData.ChooseStone)
                        {
                            sos.StoneStatus(3);
                        }
                    }
                }
                break;
            case ShopType.迷宫:
                foreach (MazeSkin sos in mazs)
                {
                    sos.StoneStatus(1);
                    if (DoesExist(userData.PurchaseMaze, sos.paymentID))
                    {
                        sos.StoneStatus(2);
                        //如果当前选择
                        if (sos.paymentID == userData.ChooseMazePurchase)
                        {
                            sos.StoneStatus(3);
                        }
                    }
                }
                break;
            case ShopType.地面:
                foreach (GroundSkin sos in gros)
                {
                    sos.StoneStatus(1);
                    if (DoesExist(userData.PurchaseGroud, sos.paymentID))
                    {
                        sos.StoneStatus(2);
                        //如果当前选择
                        if (sos.paymentID == userData.ChooseGround)
                        {
                            sos.StoneStatus(3);
                        }
                    }
                }
                break;
            default: break;
        }
    }
    /// <summary>
    /// 刷新相应商品组
    /// </summary>
    /// <param name="st"></param>
    public int DisplayRelevantCommodityGroups(ShopType st)
    {
        // Every card in all five lists is hidden first, so only the requested category stays
        // visible, and a category with no case leaves the page empty and returns 0.
        int number = 0;
        foreach (var com in coms)
        {
            com.gameObject.SetActive(false);
        }
        foreach (var sos in stos)
        {
            sos.gameObject.SetActive(false);
        }
        foreach (var sos in mazs)
        {
            sos.gameObject.SetActive(false);
        }
        foreach (var sos in gros)
        {
            sos.gameObject.SetActive(false);
        }
        foreach (var sos in gls)
        {
            sos.gameObject.SetActive(false);
        }
        switch (st)
        {
            case ShopType.金币:
                // Only the 金币 page sets the title, using text key "467", and only if nameShopPanel
                // is assigned; the other pages keep whatever title was last set.
                if (nameShopPanel != null)
                {
                    nameShopPanel.text = GameData.getText("467");
                }
                foreach (var com in coms)
                {

                    if (com.shopType == (int)ShopType.金币)
                    {
                        com.gameObject.SetActive(true);
                        com.transform.localScale = Vector3.one;
                        number++;
                    }
                }
                break;
            case ShopType.钻石:
                foreach (var com in coms)
                {

                    if (com.shopType == (int)ShopType.钻石)
                    {
                        // A one-time gem pack the player already bought stays hidden and is not
                        // counted, so the grid is sized for the items shown.
                        com.gameObject.SetActive(IsCommodityType(com));
                        // Only commodity cards have their scale reset to one; skin and leaf cards
                        // keep their prefab scale.
                        com.transform.localScale = Vector3.one;
                        if (com.gameObject.activeSelf) number++;
                    }
                }
                break;
            case ShopType.石头:
                // Skin and leaf pages show every card in their list, with no ownership filter;
                // ownership only changes each card's state image.
                foreach (var com in stos)
                {
                    com.gameObject.SetActive(true);
                    number++;
                }
                break;
            case ShopType.迷宫:
                foreach (var com in mazs)
                {
                    com.gameObject.SetActive(true);
                    number++;
                }
                break;
            case ShopType.地面:
                foreach (var com in gros)
                {
                    com.gameObject.SetActive(true);
                    number++;
                }
                break;
            case ShopType.绿叶:
                foreach (var com in gls)
                {
                    com.gameObject.SetActive(true);
                    number++;
                }
                break;
        }
        return number;
    }
    /// <summary>
    /// 显示选择按钮
    /// </summary>
    /// <param name="ID"></param>
    public void DisplaySelectionButton(int ID)
    {
        // Every tab gets the normal sprite and then the chosen one gets the highlighted sprite, so
        // exactly one tab is highlighted. An ID outside the list throws
        // ArgumentOutOfRangeException.
        foreach (var com in shopButtonS)
        {
            com.sprite = gemShopB;
        }
        shopButtonS[ID].sprite = gemShopA;
    }

    public Sprite gemShopA;
    public Sprite gemShopB;



    /// <summary>
    /// 创建钻石
    /// </summary>
    public void CreatingGems(IStoreController isc)
    {
        // One card is made per ShopData row regardless of its type; it stays hidden until a page
        // selects its shopType.
        foreach (ShopData chargePoint in GameData.getAllData<ShopData>())

        {
            GameObject son = GameObject.Instantiate(Presets[0]);
            son.transform.SetParent(content.transform, false);
            Commodity cn = son.GetComponent<Commodity>();
            cn.gc = gc;
            cn.paymentID = chargePoint.ID;
            cn.shopType = chargePoint.ShopType;
            cn.commodityIcon.sprite = Resources.Load(chargePoint.ComAddress, typeof(Sprite)) as Sprite;
            cn.number.text = chargePoint.ShopName;
            cn.numberNumber = chargePoint.ShopNumber;
            cn.priceNumber = chargePoint.Price;
            cn.goldCurrency.text = chargePoint.Price.ToString();
            cn.sp = this;
            // Only rows with a ProductID have their gem-price label replaced by the store's
            // localized price string; the others keep the prefab text.
            if (chargePoint.ProductID != null)
            {
                Product product = isc.products.WithID(chargePoint.ProductID);
                //商品所在地区价格			  
                cn.gemsCurrency.text = product.metadata.localizedPriceString;
            }
            cn.m_PurchaseCallback = puc.BuyProductID;
            cn.m_ProductID = chargePoint.ProductID;
            cn.introuduce.text = chargePoint.Introduce;
            son.gameObject.SetActive(false);
            // A Disposable value of 1 marks a one-time pack; any other value makes the item
            // repeatable.
            if (chargePoint.Disposable != 1)
            {
                cn.isDisposable = false;
            }
            else
            {
                cn.isDisposable = true;
            }
            // A shopType of 1 shows the table price on the gold label; every other type shows the
            // gem-price label instead.
            if (cn.shopType == 1)
            {
                cn.goldCurrency.gameObject.SetActive(true);
                cn.gemsCurrency.gameObject.SetActive(false);
            }

            else
            {
                cn.goldCurrency.gameObject.SetActive(false);
                cn.gemsCurrency.gameObject.SetActive(true);
            }

            // The discount badge is shown only on one-time items.
            cn.discount.gameObject.SetActive(false);
            if (cn.isDisposable)
            {
                cn.discount.gameObject.SetActive(true);
            }
            coms.Add(cn);
        }
    }
    /// <summary>
    /// 创建金币
    /// </summary>
    public void CreatingGolds()
    {
        // Same construction as CreatingGems, but without a store controller: no purchase callback
        // or product ID is assigned.
        foreach (ShopData chargePoint in GameData.getAllData<ShopData>())

        {
            GameObject son = GameObject.Instantiate(Presets[0]);
            son.transform.SetParent(content.transform, false);
            Commodity cn = son.GetComponent<Commodity>();
            cn.gc = gc;
            cn.paymentID = chargePoint.ID;
            cn.shopType = chargePoint.ShopType;
            cn.commodityIcon.sprite = Resources.Load(chargePoint.ComAddress, typeof(Sprite)) as Sprite;
            cn.number.text = chargePoint.ShopName;
            cn.numberNumber = chargePoint.ShopNumber;
            cn.priceNumber = chargePoint.Price;
            cn.goldCurrency.text = chargePoint.Price.ToString();
            cn.introuduce.text = chargePoint.Introduce;
            son.gameObject.SetActive(false);
            // Non-gold rows therefore show the table price prefixed with "￥" rather than a
            // store-localized price.
            cn.gemsCurrency.text = "￥" + chargePoint.Price;


            cn.sp = this;
            if (chargePoint.Disposable != 1)
            {
                cn.isDisposable = false;
            }
            else
            {
                cn.isDisposable = true;
            }
            if (cn.shopType == 1)
            {
                cn.goldCurrency.gameObject.SetActive(true);
                cn.gemsCurrency.gameObject.SetActive(false);
            }

            else
            {
                cn.goldCurrency.gameObject.SetActive(false);
                cn.gemsCurrency.gameObject.SetActive(true);
            }

            cn.discount.gameObject.SetActive(false);
            if (cn.isDisposable)
            {
                cn.discount.gameObject.SetActive(true);
            }
            coms.Add(cn);
        }
    }
    /// <summary>
    /// 创建石头
    /// </summary>
    public void CreatingStones()
    {
        // User data is read once, before the loop, so every card's state reflects the same
        // snapshot.
        List<StoneData> allData = GameData.getAllData<StoneData>();
        UserData userData = GlobalManager.getUserData();
        foreach (StoneData stopeData in allData)

        {
            GameObject son = GameObject.Instantiate(Presets[1]);
            son.transform.SetParent(content.transform, false);
            StoneSkin st = son.GetComponent<StoneSkin>();
            st.gc = gc;
            st.shopType = stopeData.ShopType;
            st.commodityIcon.sprite = Resources.Load(stopeData.ComAddress, typeof(Sprite)) as Sprite;
            st.number.text = stopeData.ShopName;
            st.numberNumber = stopeData.ShopNumber;
            st.paymentID = stopeData.ID;
            st.priceNumber = stopeData.Price;
            st.goldCurrency.text = stopeData.Price.ToString();
            st.m_ProductID = stopeData.ProductID;
            st.introuduce.text = stopeData.Introduce;
            son.gameObject.SetActive(false);

            // Skin cards also receive the main UI controller, which commodity cards do not.
            st.umc = umc;
            st.sp = this;

            if (userData != null)
            {

                // A stone listed in PurchaseStone gets state 2, and any other stone gets state 1.
                if (DoesExist(userData.PurchaseStone, st.paymentID))
                {
                    st.StoneStatus(2);
                }
                else
                {
                    st.StoneStatus(1);
                }
            }
            // The chosen stone must also be owned to get state 3; a chosen ID that is not in
            // PurchaseStone leaves that card at state 1.
            if (DoesExist(userData.PurchaseStone, st.paymentID) && userData.ChooseStone == st.paymentID)
            {
                st.StoneStatus(3);
            }
            stos.Add(st);

        }
        // Writes the user data back once, after every card is built.
        GlobalManager.saveUserData(userData);
    }
    /// <summary>
    /// 创建迷宫
    /// </summary>
    public void CreatingMaze()
    {
        // Follows the same steps as CreatingStones, but with Presets[2], PurchaseMaze and
        // ChooseMazePurchase. Maze cards fill nameG and introduction, and no shopType or product
        // ID is set.
        List<MazeData> allData = GameData.getAllData<MazeData>();
        UserData userData = GlobalManager.getUserData();
        foreach (MazeData stopeData in allData)

        {
            GameObject son = GameObject.Instantiate(Presets[2]);
            son.transform.SetParent(content.transform, false);
            MazeSkin st = son.GetComponent<MazeSkin>();
            st.gc = gc;
            st.commodityIcon.sprite = Resources.Load(stopeData.ComAddress, typeof(Sprite)) as Sprite;
            st.nameG.text = stopeData.Name;
            st.paymentID = stopeData.ID;
            st.priceNumber = stopeData.Price;
            st.goldCurrency.text = stopeData.Price.ToString();
            st.introduction.text = stopeData.Introduce;
            son.gameObject.SetActive(false);

            st.umc = umc;
            st.sp = this;

            if (userData != null)
            {

                if (DoesExist(userData.PurchaseMaze, st.paymentID))
                {
                    st.StoneStatus(2);
                }
                else
                {
                    st.StoneStatus(1);
                }
            }
            if (DoesExist(userData.PurchaseMaze, st.paymentID) && userData.ChooseMazePurchase == st.paymentID)
            {
                st.StoneStatus(3);
            }
            mazs.Add(st);

        }
        GlobalManager.saveUserData(userData);
    }
    /// <summary>
    /// 创建地格
    /// </summary>
    public void CreatingGround()
    {
        // Follows the same steps as CreatingStones, but with Presets[3], PurchaseGroud and
        // ChooseGround.
        List<GroundData> allData = GameData.getAllData<GroundData>();
        UserData userData = GlobalManager.getUserData();
        foreach (GroundData stopeData in allData)
        {
            GameObject son = GameObject.Instantiate(Presets[3]);
            son.transform.SetParent(content.transform, false);
            GroundSkin st = son.GetComponent<GroundSkin>();
            st.gc = gc;
            st.commodityIcon.sprite = Resources.Load(stopeData.ComAddress, typeof(Sprite)) as Sprite;
            st.nameG.text = stopeData.Name;
            st.priceNumber = stopeData.Price;
            st.paymentID = stopeData.ID;
            st.priceNumber = stopeData.Price;
            st.goldCurrency.text = stopeData.Price.ToString();
            st.introduction.text = stopeData.Introduce;
            son.gameObject.SetActive(false);

            st.umc = umc;
            st.sp = this;

            if (userData != null)
            {

                if (DoesExist(userData.PurchaseGroud, st.paymentID))
                {
                    st.StoneStatus(2);
                }
                else
                {
                    st.StoneStatus(1);
                }
            }
            if (DoesExist(userData.PurchaseGroud, st.paymentID) && userData.ChooseGround == st.paymentID)
            {
                st.StoneStatus(3);
            }
            gros.Add(st);
        }
        GlobalManager.saveUserData(userData);
    }
    public bool DoesExist(List<int> list, int id)
    {

        // Returns whether id occurs anywhere in list; a null list throws ArgumentNullException
        // from Contains.
        if (list.Contains(id))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 绿叶
    /// </summary>
    public void CreatingGreenLeaf()
    {
        // Only ShopData rows with ShopType 3 become leaf cards, built from Presets[4].
        foreach (ShopData chargePoint in GameData.getAllData<ShopData>())
        {
            if (chargePoint.ShopType == 3)
            {
                GameObject son = GameObject.Instantiate(Presets[4]);
                son.transform.SetParent(content.transform, false);
                GreenLeaf cn = son.GetComponent<GreenLeaf>();
                cn.gc = gc;
                cn.paymentID = chargePoint.ID;
                cn.shopType = chargePoint.ShopType;
                cn.commodityIcon.sprite = Resources.Load(chargePoint.ComAddress, typeof(Sprite)) as Sprite;
                cn.number.text = chargePoint.ShopName;
                cn.numberNumber = chargePoint.ShopNumber;
                cn.priceNumber = chargePoint.Price;
                cn.goldCurrency.text = chargePoint.Price.ToString();

                cn.introuduce.text = chargePoint.Introduce;
                son.gameObject.SetActive(false);
                cn.sp = this;
                if (chargePoint.Disposable != 1)
                {
                    cn.isDisposable = false;
                }
                else
                {
                    cn.isDisposable = true;
                }

                // Leaf cards always show the gold price label and never the gem-price label,
                // whatever their type.
                cn.goldCurrency.gameObject.SetActive(true);
                cn.gemsCurrency.gameObject.SetActive(false);

                cn.discount.gameObject.SetActive(false);
                if (cn.isDisposable)
                {
                    cn.discount.gameObject.SetActive(true);
                }
                gls.Add(cn);
            }
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="i"></param>
    public void RefreshPanel(int i)
    {
        // Hides the stone cards and the non-gem commodity cards, then shows the gem cards that
        // IsCommodityType allows. Maze, ground and leaf cards are not touched here.
        int number = 0;

        foreach (var sos in stos)
        {
            sos.gameObject.SetActive(false);
        }
        foreach (var com in coms)
        {

            if (com.shopType == (int)ShopType.钻石)
            {
                if (IsCommodityType(com))
                {
                    com.gameObject.SetActive(true);
                    number++;
                }
                else
                {
                    com.gameObject.SetActive(false);
                }
            }
            else
            {
                com.gameObject.SetActive(false);
            }
        }
        // Sizes the grid with i columns instead of the fixed 4, so i must be non-zero; 0 throws
        // DivideByZeroException. For example, 7 gem cards with i = 3 give 7/3 = 2 rows, plus 1 for
        // the remainder, so the height is 3 × 360 = 1080.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ((number / i) + ((number % i) > 0 ? 1 : 0)) * 360);

    }

    public bool IsCommodityType(Commodity com)
    {

        // Besides deciding visibility, this refreshes the gem counter text and gc.diamondsCoin
        // from the saved data each time it runs.
        var userData = GlobalManager.getUserData();
        if (userData != null)
        {
            if (gemsNumber != null)
            {
                gemsNumber.text = userData.CurrencyGem.ToString();
                gc.diamondsCoin = userData.CurrencyGem;
            }
            // Returns false only for a one-time pack whose paymentID is already in PurchaseGems;
            // repeatable packs, and any pack checked while no user data exists, return true.
            if (com.isDisposable && userData.PurchaseGems.Contains(com.paymentID))
            {

                return false;
            }
        }
        GlobalManager.saveUserData(userData);
        return true;
    }
    void OnEnable()
    {
        // Camera zoom is blocked while the shop is enabled, and Closspanel lifts the block again.
        if (gc != null)
        {
            gc.cm.prohibitZoomLens = true;
        }
        var userData = GlobalManager.getUserData();
        if (gemsNumber != null)
        {
            gemsNumber.text = userData.CurrencyGem.ToString();
        }
        if (leafNumber != null)
        {
            // The leaf counter shows the CurrencyBone value.
            leafNumber.text = userData.CurrencyBone.ToString();
        }
    }
    /// <summary>
    /// 信息显示
    /// </summary>
    public void PageInformationDisplay(int shoptype)
    {
        // The int is cast directly to ShopType, so callers must pass enum values; unlike
        // OpenTheStone, this path does not change the highlighted tab.
        shopType = shoptype;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(true);
        int number = 0;

        number = DisplayRelevantCommodityGroups((ShopType)shoptype);
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, ((number / 4) + ((number % 4) > 0 ? 1 : 0)) * 360);


    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Closspanel()
    {
        if (gc != null)
        {
            gc.cm.prohibitZoomLens = false;
        }
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
        // shopType is reset to 0 rather than the initial -1.
        shopType = 0;
    }
    /// <summary>
    /// 发放钻石奖励
    /// </summary>
    /// <param name="chargePoint"></param>
    public void RewardDistribution(ShopData chargePoint)
    {
        // A one-time pack is recorded in PurchaseGems and saved before the gems are credited, so
        // IsCommodityType hides its card the next time RefreshPanel or
        // DisplayRelevantCommodityGroups rebuilds the grid.
        if (chargePoint.Disposable == 1)
        {
            var userData = GlobalManager.getUserData();
            userData.PurchaseGems.Add(chargePoint.ID);
            GlobalManager.saveUserData(userData);
        }
        // Credits the pack's ShopNumber through the GemDataUser singleton, for repeatable and
        // one-time packs alike.
        GemDataUser.gemDataUser.DiamondsCoinDisPlay(chargePoint.ShopNumber);

    }

    public UIMainController umc;
    public UIController uic;
    public Image lodingPanel;
}
