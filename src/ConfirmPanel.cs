/*
 * A single confirm dialog built by TipsUtils.ShowConifrmPanel. The static current field lets that
 * method reuse an open dialog instead of stacking a second one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确认框（TipsUtils.ShowConifrmPanel 创建）：一段文字，确认和取消两个按钮
/// </summary>
public class ConfirmPanel : MonoBehaviour
{
    /// <summary>
    /// 当前打开的确认框
    /// </summary>
    public static ConfirmPanel current;

    public Text content;
    /// <summary>
    /// 是否有取消按钮
    /// </summary>
    public bool isCancel = true;
    [NonSerialized]
    public Action onConfirm;
    [NonSerialized]
    public Action onCancel;

    /// <summary>
    /// 确认按钮
    /// </summary>
    public void Confirm()
    {
        // The callback is copied before Close clears the fields, so it still runs after the panel
        // is destroyed. Because current is cleared first, the callback can open a fresh dialog
        // without this one being reused.
        Action action = onConfirm;
        Close();
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// 取消按钮，没有取消按钮时不响应
    /// </summary>
    public void Cancel()
    {
        if (!isCancel)
        {
            return;
        }
        Action action = onCancel;
        Close();
        if (action != null)
        {
            action();
        }
    }

    private void Close()
    {
        onConfirm = null;
        onCancel = null;
        if (current == this)
        {
            current = null;
        }
        Destroy(gameObject);
    }
}
