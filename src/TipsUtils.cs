/*
 * Shows the single confirm dialog, reusing ConfirmPanel.current when one is open and otherwise
 * building a new object with a ConfirmPanel and a child Text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示工具
/// </summary>
public static class TipsUtils
{
    /// <summary>
    /// 显示确认框，玩家点确认执行 onConfirm，点取消执行 onCancel。
    /// isCancel 为 false 时只有确认按钮；parent 为空时放在场景的 UI 物体下。
    /// 同时只有一个确认框，已经打开时换成新的内容和回调。
    /// </summary>
    public static void ShowConifrmPanel(string content, Action onConfirm, Action onCancel, bool isCancel = true, Transform parent = null)
    {
        ConfirmPanel panel = ConfirmPanel.current;
        if (panel == null)
        {
            GameObject obj = new GameObject("ConfirmPanel");
            if (parent == null)
            {
                // Looks up a scene object named exactly "UI"; if there is none, the dialog stays
                // at the scene root.
                GameObject ui = GameObject.Find("UI");
                if (ui != null)
                {
                    parent = ui.transform;
                }
            }
            if (parent != null)
            {
                // Passing false keeps the local position, rotation and scale, instead of adjusting
                // them to hold the world placement.
                obj.transform.SetParent(parent, false);
            }
            GameObject textObj = new GameObject("Content");
            textObj.transform.SetParent(obj.transform, false);
            panel = obj.AddComponent<ConfirmPanel>();
            panel.content = textObj.AddComponent<Text>();
            // Registering the panel as current lets the next call reuse it and lets Close clear
            // it.
            ConfirmPanel.current = panel;
        }
        panel.content.text = content;
        panel.onConfirm = onConfirm;
        panel.onCancel = onCancel;
        panel.isCancel = isCancel;
        panel.gameObject.SetActive(true);
    }
}
