/*
 * Makes a gem blink by hiding and showing its children every 0.7 s while gemTwinkle is true. With
 * no children, it toggles its own renderer instead. When gemTwinkle turns false, every target is
 * shown once more and blinking stops. The target list is filled on the first Update and never
 * refreshed, so children added later do not blink.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GemstoneFlashing : MonoBehaviour
{
    [NonSerialized]
    public bool gemTwinkle;
    [NonSerialized]
    List<GameObject> blinkTargets=new List<GameObject>();
    bool stopTwinkle;
    private GameObject root;
    bool openTwinkle = true;
    float twinkleTimer = 0.7f;
    private void Update()
    {
        GemTwinkle();
    }
    public void GemTwinkle()
    {
        if (blinkTargets.Count==0)
        {
            root = gameObject;
            int count = root.transform.childCount;
            if (count > 0)
            {
                for (var v = 0; v < count; v++)
                {
                    blinkTargets.Add(root.transform.GetChild(v).gameObject);
                }
            }
            else
            {
                blinkTargets.Add(root.transform.gameObject);
            }
        }
        if (gemTwinkle) {
            // stopTwinkle records that blinking ran. This way the restore branch below runs only
            // once after gemTwinkle is cleared.
            stopTwinkle = true;
            twinkleTimer += Time.deltaTime;
            // The timer starts at 0.7, so the first blinking frame hides the targets at once. The
            // reset to 0 keeps the show check below from firing in the same frame.
            if (twinkleTimer > 0.7f && openTwinkle)
            {
                foreach (var target in blinkTargets)
                    Display(target, false);
                twinkleTimer = 0;
                openTwinkle = false;
            }
            if (twinkleTimer > 0.7f && !openTwinkle)
            {
                foreach (var target in blinkTargets)
                    Display(target, true);
                twinkleTimer = 0;
                openTwinkle = true;
            }
        }else if(stopTwinkle&& blinkTargets.Count>0){
            foreach (var target in blinkTargets)
                Display(target, true);
            stopTwinkle = false;
        }
    }
    // The object itself blinks through its renderer: deactivating it would stop this Update.
    void Display(GameObject target, bool b)
    {
        Renderer r = target.GetComponent<Renderer>();
        if (target != gameObject)
            target.SetActive(b);
        else if (r != null)
            r.enabled = b;
    }
}
