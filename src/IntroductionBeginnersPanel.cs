/*
 * Each time it is enabled, shows the beginner guide for the current language (English, Chinese or
 * 台灣), hides the other two and sets that guide's scrollbar value to 1. Any other language value
 * leaves the objects as they were.
 */
using UnityEngine;

public class IntroductionBeginnersPanel : MonoBehaviour
{
    public GameObject scrC;
    public UnityEngine.UI.Scrollbar scbC;
    public GameObject scrE;
    public UnityEngine.UI.Scrollbar scbE;
    /// <summary>
    /// In this pair the names are swapped compared with the other two: scbT is the GameObject and
    /// scrT is its scrollbar.
    /// </summary>
    public GameObject scbT;
    public UnityEngine.UI.Scrollbar scrT;

    private void OnEnable()
    {
        switch (GlobalManager.language)
        {
            case LanguageCategory.English:
                scrC.SetActive(false);
                scbT.SetActive(false);
                scrE.SetActive(true);
                // Set on every enable so the guide reopens at the same scroll position.
                scbE.value = 1;
                break;
            case LanguageCategory.Chinese:
                scrC.SetActive(true);
                scrE.SetActive(false);
                scbT.SetActive(false);
                scbC.value = 1;
                break;
            case LanguageCategory.台灣:
                scrC.SetActive(false);
                scrE.SetActive(false);
                scbT.SetActive(true);
                scrT.value = 1;
                break;
        }
    }
}
