/*
 * Holds an effect's timing, interval, two unit references, categories and ability data, and
 * declares virtual hooks that subclasses override to apply it, apply it per interval and remove it
 * from a unit.
 */
using System;

public class Buff
{
    public int ID { get; set; }

    public float StartTime { get; set; }

    public float EndTime { get; set; }

    public DateTime SystemStartTime { get; set; }

    public double IntervalTime { get; set; }
    public int IntervalCount { get; set; }

    public Unit ParentUnit { get; set; }

    public Unit HurtUnit { get; set; }

    public float value { get; set; }

    public float LastExecuteTime { get; set; }

    public bool isFirstExecute;

    public ExecuteCategory ExecuteCategory { get; set; }

    public BuffCategory buffCategory { get; set; }

    public Ability Ability { get; set; }

    public int PropID { get; set; }

    /// <summary>
    /// The base versions of all three hooks do nothing.
    /// </summary>
    public virtual void execute(Unit unit)
    {
    }

    public virtual void executeInterval(Unit unit)
    {
    }

    public virtual void removeFrom(Unit unit)
    {

    }
}
