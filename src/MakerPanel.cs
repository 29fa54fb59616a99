using UnityEngine;
using UnityEngine.UI;

public class MakerPanel : MonoBehaviour
{
    public Text txtVersion;
    void Start()
    {
        txtVersion.text = "v1.1.5.001";
    }
}
