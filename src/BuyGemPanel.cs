/*
 * Plays a short punch-scale animation on the base image each time the panel is shown; closing
 * simply deactivates it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyGemPanel : MonoBehaviour
{
    public Image baseImage;
    public void ClosePanel() {
        this.gameObject.SetActive(false);
    }

    private void OnEnable() {
        baseImage.transform.DOPunchScale(new Vector3(0.1f,0.1f,0), 0.5f,3,1).OnComplete(()=> {
            baseImage.transform.localScale = Vector3.one;
        });
    }
}
