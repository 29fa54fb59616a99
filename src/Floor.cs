/*
 * Holds one grid tile: its ID, row and column, what it contains, its linked Element, and the G/H/F
 * costs and parent link used while searching paths. FloorCategory aliases share numbers: Empty
 * equals Nothing (0), Obstacle equals Stone (1) and Grape equals Body (3).
 */
using UnityEngine;
public class Floor : MonoBehaviour
{
    public enum FloorCategory
    {
        Nothing, Stone, Gem, Body, Turning, Empty = Nothing, Obstacle = Stone, Grape = Body
    }
    /// <summary>
    /// FloorState gives these as ints: Vacant is 0, No is 1 and Yes is 2.
    /// </summary>
    public static class FloorState { public const int Vacant = (int)FloorCategory.Nothing, Yes = (int)FloorCategory.Gem, No = (int)FloorCategory.Stone; }
    public int ID;//每个地板独一无二的ID
    public GameObject gem;//宝石
    public int turningPointID;//拐点的标记
    public FloorCategory elementCategory;
    [System.NonSerialized]
    public Element elemt;
    public int row;
    public int column;
    public void StateChange(int i)
    {
        // The same int is cast into both FloorCategory and the Element's ElementCategory, so one
        // value means something in each enum.
        elementCategory =(FloorCategory) i;
        elemt.elementCategory = (ElementCategory)i;
    }

    [System.NonSerialized]
    public float G;
    [System.NonSerialized]
    public float H;
    [System.NonSerialized]
    public float F;
    [System.NonSerialized]
    public Floor parent;
    [System.NonSerialized]
    public GameObject selectDisplayObject;
    //选中后显示的物体
}
