/*
 * Holds a reference to a Text component assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsController : MonoBehaviour
{
    public Text tipText;
}
