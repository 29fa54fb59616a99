using UnityEngine;

public class SoundSprite : MonoBehaviour
{
    /// <summary>
    /// DontDestroyOnLoad keeps only a root GameObject across scene loads.
    /// </summary>
    void Awake()
    {
        // 标注该物体在切换场景的时候不予销毁
        DontDestroyOnLoad(this.gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
