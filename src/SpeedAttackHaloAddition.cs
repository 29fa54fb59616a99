/*
 * The same halo as SpeedAttackHalo under a separate type name.
 */
using UnityEngine;

public class SpeedAttackHaloAddition : SpeedAttackHalo {}
