/*
 * Deals magic damage when applied and on every interval tick, tinting the enemy green until
 * removal.
 */
using UnityEngine;

public class PoisonBuff : Buff
{
    public override void execute(Unit unit)
    {
        if(unit.Life > 0)
        {
            // Damage uses the source's current attack: value 0.2 with AttackForce 50 deals 10 each
            // hit.
            unit.magicAttack((int)(value * ParentUnit.AttackForce), ParentUnit);

            unit.GetComponent<Enemy>().enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.green);
        }
        
    }
    public override void executeInterval(Unit unit)
    {
        if (unit.Life > 0)
        {
            unit.magicAttack((int)(value * ParentUnit.AttackForce), ParentUnit);
        }           
    }

    public override void removeFrom(Unit unit)
    {
        Enemy enemy = unit.GetComponent<Enemy>();
            // SwoonBuff also uses green, so whichever of the two ends first clears the tint.
            if (enemy.enemymodel.GetComponent<Renderer>().material.GetColor("_MainColor") == Color.green)
        {
                enemy.enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.white);
        }

    }
}
