/*
 * Holds three text fields for one entry's name, number and information.
 */
using UnityEngine;
using UnityEngine.UI;
public class SerPres : MonoBehaviour
{
    public Text nameSer;
    public Text numberSer;
    public Text InforSer;
}
