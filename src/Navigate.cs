/*
 * On Start, immediately loads the scene named in GlobalManager.loadingSceneName.
 */
using UnityEngine;

/// <summary>
/// 跳转场景类，跳转到指定的场景.
/// </summary>
public class Navigate : MonoBehaviour
{
    void Start()
    {
        GlobalManager.loadScene(GlobalManager.loadingSceneName);
    }
}
