using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EnemyHpSlider : MonoBehaviour
{
    /// <summary>
    /// Marked NonSerialized, so the Inspector never sets it; code must assign it before
    /// EnemyInformationDisplay reads it.
    /// </summary>
    [System.NonSerialized]
    public Enemy enemy;

    [System.NonSerialized]
    public UIController uic;

    void Start()
    {

    }

    /// <summary>
    /// Activates uic.mif and gives it the enemy of the slider passed in, which need not be this
    /// one.
    /// </summary>
    public void EnemyInformationDisplay(EnemyHpSlider enemyhp)
    {
        uic.mif.gameObject.SetActive(true);
        uic.mif.enem = enemyhp.enemy;
    }

    void Update()
    {

    }
}
