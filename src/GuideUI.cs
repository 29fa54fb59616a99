/*
 * Holds references for a guide popup's title, image, description, button text and operation
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GuideUI : MonoBehaviour
{
	public Text title;
	public Image image;
	public Text des;
	public Text buttonText;
	private int buttonType;
	private string key;
	private int detaiID;
	private int guideID;
    public GameObject operation;
}
