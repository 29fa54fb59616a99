using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blinks the object's children, or the object itself if it has none, every 0.7 s while gemTwinkle
/// is set. When it is cleared, everything is turned back on once.
/// </summary>
public class GemstoneFlashing : MonoBehaviour
{
    [NonSerialized]
    public bool gemTwinkle;
    [NonSerialized]
    List<GameObject> abs=new List<GameObject>();
    bool stopTwinkle;
    private GameObject ab;
    bool openTwinkle = true;
    float itemTwinkle = 0.7f;
    private void Update()
    {
        GemTwinkle();
    }
    public void GemTwinkle()
    {
        // Targets are collected lazily on the first Update, so children added later are not
        // included.
        if (abs.Count==0)
        {
            ab = gameObject;
            int count = ab.transform.childCount;
            if (count > 0)
            {
                for (var v = 0; v < count; v++)
                {
                    abs.Add(ab.transform.GetChild(v).gameObject);
                }
            }
            else
            {
                abs.Add(ab.transform.gameObject);
            }
        }
        if (gemTwinkle) {
            stopTwinkle = true;
            itemTwinkle += Time.deltaTime;
            if (itemTwinkle > 0.7f && openTwinkle)
            {
                foreach (var ag in abs)
                    Display(ag, false);
                itemTwinkle = 0;
                openTwinkle = false;
            }
            if (itemTwinkle > 0.7f && !openTwinkle)
            {
                foreach (var ag in abs)
                    Display(ag, true);
                itemTwinkle = 0;
                openTwinkle = true;
            }
        }else if(stopTwinkle&& abs.Count>0){
            foreach (var ag in abs)
                Display(ag, true);
            stopTwinkle = false;
        }
    }
    // The object itself blinks through its renderer: deactivating it would stop this Update.
    void Display(GameObject ag, bool b)
    {
        Renderer r = ag.GetComponent<Renderer>();
        if (ag != gameObject)
            ag.SetActive(b);
        else if (r != null)
            r.enabled = b;
    }
}
