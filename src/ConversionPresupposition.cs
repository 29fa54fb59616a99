/*
 * Shows a gem's icon and name; ConversionGemstones plays a sound, then makes tfp close, remove
 * gems and create gems for gdID.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConversionPresupposition : MonoBehaviour {
[SerializeField]
public Image gemIcon;
[SerializeField]
public Text gemName;
[System.NonSerialized]
public TransformationPanel tfp;
[System.NonSerialized]
public int gdID;

public void ConversionGemstones () {
    AudioUtils.playSoundEffect (ClickMethod.onlyClickMethod.cuttingAudios[5]);
        tfp.ClosePanel ();
        tfp.RemoveGems ();
        tfp.CreatingGems (gdID);
}
}
