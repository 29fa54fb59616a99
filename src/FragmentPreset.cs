/*
 * Holds the icon, name, completion text and bar image of one fragment entry and has no behaviour
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class FragmentPreset : MonoBehaviour
{
    public Image fragmentIcon;
    public Text fragmentName;
    public Text fragmemtCompletion;
    public Image barBase;
}
