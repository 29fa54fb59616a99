/*
 * Stops the unit walking and tints it green until removal, which lets it walk again.
 */
using UnityEngine;

public class SwoonBuff :Buff
{
    public override void execute(Unit unit)
    {
        unit.IsWalk = false;
        unit.GetComponent<Enemy>().enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.green);
    }
    
    public override void removeFrom(Unit unit)
    {
        unit.IsWalk = true;
        Enemy enemy = unit.GetComponent<Enemy>();
        // Clears only a green tint, which PoisonBuff also sets.
        if (enemy.enemymodel.GetComponent<Renderer>().material.GetColor("_MainColor") == Color.green)
        {
            enemy.enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.white);
        }
    }
}
