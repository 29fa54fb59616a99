/*
 * Plain data record for a camera's position, rotation, size and view angle.
 */
using UnityEngine;

/// <summary>
/// 摄像头数据
/// </summary>
public class PerspectiveContent
{
    public Vector3 pos { get; set; }

    public Quaternion ros { get; set; }

    public float size { get; set; }

    public int visualAngle { get; set; }
}
