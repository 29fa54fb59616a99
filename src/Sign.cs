/*
 * Holds a reference to an Enemy, excluded from Unity serialization.
 */
using UnityEngine;

public class Sign : MonoBehaviour {

    [System.NonSerialized]
    public Enemy parent;//标签能力对应的怪物对象
}
