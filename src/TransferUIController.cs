using UnityEngine;

/// <summary>
/// UI控制器
/// </summary>
public class TransferUIController : MonoBehaviour
{
    /// <summary>
    /// One of two shop panels; null until assigned in the Inspector.
    /// </summary>
    public ShopPanel wsp;
    public ShopPanel asp;
}
