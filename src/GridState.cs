using UnityEngine;

public class GridState : MonoBehaviour
{
    public enum PlacementTileState
    {
        Filled, Empty, Turning
    }
    public int ID;
    public PlacementTileState pts;
    //存状态
    public Gemstone gem;
    //存在宝石
    //地形左下角的坐标   //A星算法会用到
    public Vector2 vv;

    public Element et;
    public ElementCategory ec;
    [System.NonSerialized]
    public int G;
    [System.NonSerialized]
    public int H;
    [System.NonSerialized]
    public int F;
    // Start is called before the first frame update
    public void Start()
    {

    }

}
