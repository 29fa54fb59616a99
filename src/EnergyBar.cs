using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; Start and Update do not read it yet.
    /// </summary>
    public GameObject ui;
    private RectTransform uiRect;
    private Vector2 uiSize;
	// Start is called before the first frame update
	void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
