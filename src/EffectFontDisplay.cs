/*
 * Shows a floating text label that grows in, rises above either the object gs or the fixed point
 * vs, turns to match the ClickMethod singleton's rotation and destroys itself when its countdown
 * ends. The caller must set content, color and gs or vs before Start runs, because Start copies
 * the text and color into tm only once.
 */
using System;
using UnityEngine;

public class EffectFontDisplay : MonoBehaviour
{
    public TextMesh tm;
    [NonSerialized]
    public string content;
    [NonSerialized]
    public Color color;
    private float elapsedTime;
    private float disappearTime = 1.00f;
    private float speedRate = 2.0f;
    [NonSerialized]
    public GameObject gs;
    [NonSerialized]
    public Vector3 vs;
    void Start()
    {
        transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        tm.text = content;
        tm.color = color;
    }
    void FixedUpdate()
    {
        // disappearTime starts at 1 and drops by deltaTime * velocitySlowdown * speedRate each
        // step. With a slowdown of 1 and speedRate 2, the label lives about 0.5 seconds.
        elapsedTime += Time.deltaTime;
        if (disappearTime >= 0f)
        {
            if (gs != null)
            {
                // Scale follows (1 - disappearTime) * 0.5 only while disappearTime is at least
                // 0.75. It grows from 0 to 0.125 and then stays at its last value.
                if (disappearTime >= 0.75f)
                    transform.localScale = Vector3.one * (1 - disappearTime) * 0.5f;
                disappearTime -= Time.deltaTime * GlobalManager.velocitySlowdown * speedRate;
                // Height is 2 plus elapsedTime * slowdown * speedRate * 2. With a slowdown of 1,
                // it reaches about 4 above the followed object after 0.5 s.
                gameObject.transform.position = gs.transform.position + new Vector3(0, 2, 0) + new Vector3(0, elapsedTime * GlobalManager.velocitySlowdown * speedRate * 2, 0);
                gameObject.transform.rotation = ClickMethod.onlyClickMethod.transform.rotation;
            }
            else
            {
                if (disappearTime >= 0.75f)
                    transform.localScale = Vector3.one * (1 - disappearTime) * 0.5f;
                disappearTime -= Time.deltaTime * GlobalManager.velocitySlowdown * speedRate;
                gameObject.transform.position = vs + new Vector3(0, 2, 0) + new Vector3(0, elapsedTime * GlobalManager.velocitySlowdown * speedRate * 2, 0);
                gameObject.transform.rotation = ClickMethod.onlyClickMethod.transform.rotation;
            }
        }
        else Destroy(gameObject);
    }
}
