/*
 * Gemstone subclass that adds nothing of its own.
 */
using UnityEngine;

public class SpecialGemstones : Gemstone
{
}
