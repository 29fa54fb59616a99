/*
 * Holds the icon and text widgets for one purchasable item, together with its runtime count, price
 * and currency kind, and reads the diamond balance from the main UI controller.
 */
using RangerGame;
using UnityEngine;
using UnityEngine.UI;

public class DiamondCommodities : MonoBehaviour
{
    public Image commodityIcon;

    public Text number;
   
    [System.NonSerialized]
    public int numberNumber;

    public Image PriceIcon;

    public Text price;
    [System.NonSerialized]
    public int priceNumber;
  
    [System.NonSerialized]
    public int costID;//0代表cost，1代表diamonds
    /// <summary>
    /// Its diamondsNumber is kept in step with the saved gem balance by
    /// GemDataUser.DiamondsCoinDisPlay.
    /// </summary>
    public UIMainController umc;

    public void ConfirmCost() 
    {
        if (costID == 1)
        {
            var diamonds = umc.diamondsNumber;
            if (diamonds >= priceNumber)
            { 
            
            }
        }
    }

    
}
