/*
 * A component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class PersonalInformationPanel : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
