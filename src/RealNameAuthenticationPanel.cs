/*
 * Shows itself only while the save has no CharacterID; a missing save also counts as not
 * certified.
 */
using UnityEngine;

/// <summary>
/// 实名认证面板
/// </summary>
public class RealNameAuthenticationPanel : MonoBehaviour
{
    /// <summary>
    /// 检查实名认证：存档里没有身份证号（CharacterID）时打开本面板，已认证则关闭
    /// </summary>
    public void Certified()
    {
        UserData userData = GlobalManager.getUserData();
        bool certified = userData != null && !string.IsNullOrEmpty(userData.CharacterID);
        gameObject.SetActive(!certified);
    }
}
