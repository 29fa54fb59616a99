/*
 * Static helper that queues tip strings and finds or creates the shared Tips2 panel object.
 * RewardPanelObj caches its result, and Show adds a message and marks the queue active when it
 * holds anything.
 */
using System.Collections.Generic;
using System;
using LitJson;
using GlobalDefine;
using UnityEngine;

public class TipsManager
{
    private static GameObject tipsPanelObj;

    // Tips 队列
    private static Queue<string> operations;

    private static bool isActive = false;

    public static GameObject RewardPanelObj {
        get
        {
            // Lookup order is the cached object, then a scene object tagged Tips2, then a new
            // instance of the Tips2 prefab under the object named UI. With no UI object it returns
            // null and tries again on the next call.
            if (tipsPanelObj != null)
            {
                return tipsPanelObj;
            }
            tipsPanelObj = GameObject.FindGameObjectWithTag("Tips2");
            if (tipsPanelObj != null)
            {
                return tipsPanelObj;
            }
            GameObject uiovj = GameObject.Find("UI");
            if (uiovj != null)
            {
                tipsPanelObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/UI/Tips2"));
                // Passing false keeps the prefab's local layout instead of its world position.
                tipsPanelObj.transform.SetParent(uiovj.transform, false);
            }
            return tipsPanelObj;
        }
    }
    /// <summary>
    /// 队列方式显示
    /// </summary>
    /// <param name="content">Content.</param>
    /// <param name="onClosed">操作.</param>
    public static void Show(string content, Action onClosed = null)
    {
        if (operations == null)
        {
            operations = new Queue<string>();
        }

        // A tip equal to the one at the head of the queue is not queued again; the head stays.
        if (operations.Count == 0 || (operations.Peek().ToString() != (content)))
        {
            operations.Enqueue(content);
        }

        // Once isActive is true, later calls only enqueue.
        if (!isActive)
        {
            startQueue();
        }
    }
    public static void startQueue()
    {
        if (operations.Count > 0)
        {
            isActive = true;
        }
    }
}
