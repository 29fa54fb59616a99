/*
 * Floats a damage number upward while fading it, keeping its root object turned toward the main
 * camera. The root is destroyed once the text is fully transparent or one second has passed.
 */
using UnityEngine;

public class TextDamage : MonoBehaviour {
    public GameObject root;//对象管理
    float elapsed;

	// Update is called once per frame
	void Update () {
        elapsed += Time.deltaTime;
        if (gameObject.GetComponent<TextMesh>() != null)//判断组件是否存在
        {
            root.transform.LookAt(Camera.main.transform.position);//让他看向摄像机
            // Alpha drops by 2 per second, so text starting at alpha 1 vanishes after 0.5 s,
            // before the one-second limit.
            gameObject.GetComponent<TextMesh>().color -= new Color(0,0,0,2 *Time.deltaTime);//透明度. 动画
            transform.Translate(Vector3.up * 1.5f * Time.deltaTime);//垂直方向
            if (gameObject.GetComponent<TextMesh>().color.a<=0)
            {
                Destroy(root.gameObject);
            }
        }
        if (elapsed>1)
        {
            Destroy(root.gameObject);//销毁组件摧毁
        }
	}
    public void  SetDamage(string damage, Color colotText, int size) {
        gameObject.GetComponent<TextMesh>().text = damage.ToString();
        gameObject.GetComponent<TextMesh>().color = colotText;
        gameObject.GetComponent<TextMesh>().fontSize = size;
    }
}
