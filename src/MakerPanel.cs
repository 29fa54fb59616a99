/*
 * Shows the game version constant in a text label when the panel starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakerPanel : MonoBehaviour
{
    public Text txtVersion;
    void Start()
    {
        txtVersion.text = Consts.GAME_VERSION;
    }
}
