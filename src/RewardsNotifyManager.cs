/*
 * Queues reward notices and supplies the rewards panel on demand. Show enqueues each content,
 * creating the queue on first use, and calls startQueue only when the queue is not already marked
 * active. startQueue marks it active whenever the queue holds an item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardsNotifyManager
{
    private static GameObject rewardPanelObj;

    /// <summary>
    /// Reuses the cached panel while it still exists, then looks for an object tagged rewardPanel,
    /// and only then instantiates the prefab from Resources.
    /// </summary>
    public static GameObject RewardPanelObj
    {
        get
        {
            if (rewardPanelObj)
            {
                return rewardPanelObj;
            }

            rewardPanelObj = GameObject.FindGameObjectWithTag("rewardPanel");
            if (rewardPanelObj) return rewardPanelObj;
            rewardPanelObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/RewardsPanel")) as GameObject;
            return rewardPanelObj;
        }
    }

    static Queue<RewardContent> operations;

    static bool isActive;

    public static void Show(RewardContent content, Action onClosed = null)
    {
        if (operations == null)
        {
            operations = new Queue<RewardContent>();
        }

        operations.Enqueue(content);
        if (isActive)
        {
            return;
        }
        startQueue(onClosed);
    }

    public static void startQueue(Action onClosed)
    {
        if (operations.Count <= 0)
        {
            return;
        }
        isActive = true;
    }
}
