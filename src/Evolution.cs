using UnityEngine;
using UnityEngine.UI;
public class Evolution : MonoBehaviour
{
    /// <summary>
    /// These UI references are set in the Inspector; nothing here writes to them.
    /// </summary>
    public Image Icon;
    public Text gemName;
    public Text gemDesc;
    public Text grod;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
