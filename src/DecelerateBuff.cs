/*
 * Slows an enemy by the fraction in value, tints it blue, and undoes both on removal.
 */
using UnityEngine;

public class DecelerateBuff : Buff
{
    public override void execute(Unit unit)
    {
        Enemy enemy = unit.GetComponent<Enemy>();
        enemy.SlowDown(1 - value);
        // Example: base speed 100 and value 0.5 lower MoveSpeed by 50.
        unit.MoveSpeed -= (int)(unit.MoveSpeedBase * value);
        unit.MoveSpeedAddition += (int)(unit.MoveSpeedBase * value);
        enemy.enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.blue);
    }

    public override void removeFrom(Unit unit)
    {
        Enemy enemy = unit.GetComponent<Enemy>();
        enemy.SlowDown(1);
        unit.MoveSpeed += (int)(unit.MoveSpeedBase * value);
        unit.MoveSpeedAddition -= (int)(unit.MoveSpeedBase * value);
        // Only a blue tint is cleared, so a colour another buff set afterwards stays.
        if (enemy.enemymodel.GetComponent<Renderer>().material.GetColor("_MainColor") == Color.blue)
        {
                enemy.enemymodel.GetComponent<Renderer>().material.SetColor("_MainColor", Color.white);
        }

    }


}
