/*
 * Plain data for a reward notice: a title, a tip string and an icon sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardContent
{
    public string Title
    {
        get;
        set;
    }

    public string Tip
    {
        get;
        set;
    }

    public Sprite Icon
    {
        get;
        set;
    }
}
