/*
 * Each frame after movement, places a name label at the screen point two units above its gem. The
 * font size is set from ClickMethod's size.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemNameText : MonoBehaviour
{
    [System.NonSerialized]
    public Gemstone gem;
    public Text gemName;

    private Vector3 screenPosition;
    private void LateUpdate()
    {
        if (gem != null)
        {
            Vector3 worldPosition = gem.transform.position + new Vector3(0f, 2f, 0f);
            gameObject.transform.position = WorldToUI(worldPosition);
            gemName.fontSize = FontSize();
        }
    }

    public int FontSize()
    {
        int fSize = 0;
        // The font shrinks by 2 for every 5 units of size above 20: size 20 gives 35 and size 45
        // gives 25.
        float sizeAdd = (ClickMethod.onlyClickMethod.size - 20f) / 5 * 2;
        fSize = (int)(sizeAdd);
        fSize = 35 - fSize;
        return fSize;
    }

    //3D转2D
	public Vector3 WorldToUI(Vector3 point)
	{
		screenPosition = Camera.main.WorldToScreenPoint(point);
		return screenPosition;
	}
}
