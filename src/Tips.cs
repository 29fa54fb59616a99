/*
 * Shows a rising text tip. Start places it at the horizontal centre three quarters up the screen
 * and copies tips into its child Text, so tips must be set before the first frame. Update then
 * moves it up a fixed step each frame and destroys it once it passes seven eighths of the screen
 * height.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour
{
    private float maxHeight;
    [NonSerialized]
    public bool isMove = true;
    [NonSerialized]
    public string tips;
    [NonSerialized]
    public float perFarmAddHeight = 4;
    private bool isTransparent;
    // Use this for initialization
    private Text text;
    void Start()
    {
        // Integer division: a height of 1080 gives maxHeight 945 and a start of 810, so rising 4
        // units per frame passes the limit after 34 frames.
        this.maxHeight = (Screen.height / 8) * 7;
        this.transform.position = new Vector2(Screen.width / 2, (Screen.height/4)*3);
        text = this.GetComponentInChildren<Text>();
        text.text = 
            tips;
    }
    // Update is called once per frame
    void Update()
    {
        if (isMove)
        {
            this.transform.position += new Vector3(0,perFarmAddHeight);
            if (this.transform.position.y > maxHeight)
            {
                isTransparent = true;
                isMove = false;
                Destroy(this.gameObject);
            }
        }
        if (isTransparent)
        {
            float alphaTemp = text.color.a;
            alphaTemp -= 0.02f;
            text.color = new Color(0.196078431f, 0.196078431f, 0.196078431f, alphaTemp);
        }
}

}
