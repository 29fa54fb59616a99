/*
 * Stores a vector as three double properties and converts to and from Unity's Vector3, narrowing
 * each double to float in SToV.
 */
using System;
using UnityEngine;

public class SVector3 
{
    public double x { get; set; }
    public double y { get; set; }
    public double z { get; set; }


    public static Vector3 SToV(SVector3 ver)
    {
        return new Vector3((float)ver.x, (float)ver.y, (float)ver.z);
    }

    public static SVector3 VToS(Vector3 ver)
    {
        return new SVector3(){x =Convert.ToDouble(ver.x), y = Convert.ToDouble(ver.y),z = Convert.ToDouble(ver.z) };
    }



}
