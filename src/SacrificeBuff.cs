/*
 * Only tints the enemy red while active; it changes no stats here.
 */
using UnityEngine;

public class SacrificeBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.GetComponent<Enemy>().enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.red);
    }

    public override void removeFrom(Unit unit)
    {
        Enemy enemy = unit.GetComponent<Enemy>();
        // Resets to white only if the tint is still red, keeping a tint set later by another buff.
        if (enemy.enemymodel.GetComponent<Renderer>().material.GetColor("_MainColor") == Color.red)
        {
            enemy.enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.white);
        }
    }
}
