/*
 * Component with an empty Start and no other behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScreenCaptureCoroutine : MonoBehaviour
{
    void Start()
    {
    }
}
