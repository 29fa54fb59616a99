/*
 * Floats a short text label upward from a gemstone on screen, growing it, then fades it out and
 * destroys it. Start anchors a world point above the gem and sets the screen height limit. Each
 * FixedUpdate raises that point, projects it through the main camera and scales the label up. Past
 * the limit, the label stops and loses alpha each step. The object is destroyed two seconds after
 * it starts ticking, whether or not the fade has finished.
 */
using RangerGame;
using UnityEngine;
using UnityEngine.UI;

public class GemGoldDisplay : MonoBehaviour
{
    [System.NonSerialized]
    public bool isMove=true;//移动
    
    private float maxHeight;
    private bool isTransparent;
    private Text text;
    [System.NonSerialized]
    public string tips;
    [System.NonSerialized]
    public Gemstone gs;
    private float elapsed;
    private Vector3 worldVect;
    public Vector3 EnemySceenPosition;

    void Start()
    {
        // gs must be assigned before Start, because the anchor sits 0.5, 2 and 0.5 units from the
        // gem's position.
        worldVect = gs.transform.position+new Vector3(0.5f,2,0.5f);

        text =GetComponentInChildren< Text>();
        text.text = tips;
        // The limit is 20 screen units above where the label sits at Start.
        maxHeight = transform.position.y + 20;
    }
    //世界坐标转屏幕坐标
    public Vector3 WorldToUI(Vector3 point)
    {
        EnemySceenPosition = Camera.main.WorldToScreenPoint(point);
        return EnemySceenPosition;
    }
    private void FixedUpdate()
    {
        if (isMove)
        {
            //浮动效果
            worldVect += new Vector3(0, Time.deltaTime, 0);
            // The risen world point is reprojected every step, so the label follows camera
            // movement while it rises.
            transform.position = WorldToUI(worldVect);//移动
            transform.localScale += new Vector3(0.02f, 0.02f, 0.02f);//放大
            if (transform.position.y > maxHeight)
            {
                isTransparent = true;//字体透明
                isMove = false;
            }
        }
        if (isTransparent)
        {
            float alpha = text.color.a;
            alpha -= 0.02f;
            // Each step rewrites the colour as fixed grey, dropping alpha by 0.02 from its current
            // value.
            text.color = new Color(0.19607843f, 0.19607843f, 0.19607843f, alpha);
        }
        // The destroy timer runs from the first step regardless of movement or fading.
        elapsed += Time.deltaTime;
        if (elapsed > 2f)
        {
            Destroy(gameObject);
        }
        
    }
}
