/*
 * Keeps the gem and gold-leaf currencies in step across saved data, controllers and labels. Awake
 * publishes the instance as a static singleton for other scripts. DiamondsCoinDisPlay applies a
 * gem change, mirrors it into the controllers and labels, then stores and saves it.
 * GreenLeafCoinDisPlay does the same for CurrencyBone without any display. Both start an upload of
 * the serialized user data when the amount is not zero.
 */
using RangerGame;
using System.Collections;
using UnityEngine;

public class GemDataUser : MonoBehaviour
{
    public GemstoneController gc;
    public UIController uic;
    public UIMainController umc;
    public static GemDataUser gemDataUser;

    void Awake()
    {
        // The last instance to wake owns the static field, and calls made before any Awake find it
        // null.
        gemDataUser = this;
    }

    //绿宝石数量显示
    public void DiamondsCoinDisPlay(int amount)
    {
        UserData userData = GlobalManager.getUserData();
        //绿宝石
        if (userData != null)
        {
            // Starting from the saved balance rather than the controller's copy keeps changes from
            // stacking on a stale value; a stored 100 and an amount of -30 give 70 everywhere.
            // Without saved data the change applies to the controller's current value.
            gc.diamondsCoin = userData.CurrencyGem;
        }
        gc.diamondsCoin += amount;
        umc.diamondsNumber = gc.diamondsCoin; // 永久提升面板按它扣钻石

        if (uic.dianNumber != null)
        {
            uic.dianNumber.text = gc.diamondsCoin.ToString();
        }
        if (umc.sp.gemsNumber != null)
        {
            umc.sp.gemsNumber.text = gc.diamondsCoin.ToString();
        }
        // Without stored user data there is nothing to save or upload.
        if (userData == null) return;
        // The final balance is written through DiamondsConsumption before saving.
        userData.DiamondsConsumption(gc.diamondsCoin);
        GlobalManager.saveUserData(userData);
        // Only a real change (amount not 0) triggers a cloud upload of the whole user data.
        if (amount != 0)
        {
            StartCoroutine("Upload");
        }
    }
    //金箔显示
    public void GreenLeafCoinDisPlay(int amount)
    {
        UserData userData = GlobalManager.getUserData();
        if (userData == null) return;
        userData.CurrencyBone = userData.CurrencyBone + amount;
        GlobalManager.saveUserData(userData);
        if (amount != 0)
        {
            StartCoroutine("Upload");
        }
    }
    IEnumerator Upload()
    {
        UserData userData = GlobalManager.getUserData();
        string userJson = GameData.transformationData<UserData>(userData);
        // An empty JSON string skips the upload.
        if (userJson != "")
        {
            ApiManager.UploadUserData(userData.UserId, userJson);
        }
        yield return null;
    }
}
