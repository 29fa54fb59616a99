/*
 * Holds the text fields and image of one record row for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordsPrfbae : MonoBehaviour
{
    public Text textSeri;
    public Text textName;
    public Text textTime;
    public Text textNumb;
    public Image imageIdent;
}
