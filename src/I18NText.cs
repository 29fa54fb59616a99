/*
 * Sets the attached Text to the localized string for Key each time the object is enabled and
 * whenever GlobalManager.RefreshScene calls Reset.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 国际化文本类
/// </summary>
[RequireComponent(typeof(Text))]
public class I18NText : MonoBehaviour
{
    /// <summary>
    /// 组件key值
    /// </summary>
    public string Key;

    public void Reset()
    {
        this.GetComponent<Text>().text = GameData.getText(Key);
    }


    void OnEnable()
    {
        this.GetComponent<Text>().text = GameData.getText(Key);
    }
}
