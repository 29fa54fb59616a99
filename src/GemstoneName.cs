using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the name each frame to match the main click controller's rotation, so it faces the same
/// way as the view.
/// </summary>
public class GemstoneName : MonoBehaviour
{
    public Text gemName;

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.rotation = ClickMethod.onlyClickMethod.transform.rotation;
    }
}
