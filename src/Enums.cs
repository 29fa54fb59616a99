/*
 * Declares an empty Enums class with no members.
 */
using UnityEngine;

public class Enums {
	
}
