/*
 * Holds one sign entry's name, icon, introduction, receive button and status text, plus a runtime
 * signID.
 */
using UnityEngine;
using UnityEngine.UI;
public class SignPreset : MonoBehaviour
{

    [System.NonSerialized]
    public int signID;
    public Text signNamt;
    public Image signIcon;
    public Text signIntroduce;
    public Button signReceive;
    public Text signReceivingSituation;
}
