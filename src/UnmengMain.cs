/*
 * Component whose Start and Update are both empty.
 */
using UnityEngine;

public class UnmengMain : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
