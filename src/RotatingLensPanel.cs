/*
 * Panel with two scrollbars and a base map for a camera view tool. Moving the horizontal scrollbar
 * passes its value, from 0 to 1, to ClickMethod.TransverseCamera. Closing hides the base map and
 * the panel and clears ClickMethod's isRotatingLens flag, which undoes SetupPanel.RotatingLens.
 */
using UnityEngine;
using UnityEngine.UI;


public class RotatingLensPanel : MonoBehaviour
{
     
       public Scrollbar  transverse;
       public Scrollbar portrait;

        public Image baseMap;
        public ClickMethod clickMethod;



    void Start()
    {
           
        
    }

    public void TransverseCamera()
    {
        clickMethod.TransverseCamera(transverse.value);


    }

    public void PortraitCamera()
    {
       

    }

    public void ClossPanel()
    {
        baseMap.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
        ClickMethod.onlyClickMethod.isRotatingLens = false;
    }
}
