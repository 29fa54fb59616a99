/*
 * Spins this object about its Z axis at 360 degrees per second.
 */
using DG.Tweening;
using UnityEngine;

public class LoadingImage : MonoBehaviour
{
    void Update()
    {
        this.transform.Rotate(-Vector3.forward * Time.deltaTime * 360f);
    }
}
