/*
 * Declares one shared integer constant, TOTAL_LEVEL, fixed at 1.
 */
using UnityEngine;

public class Const {
	public const int TOTAL_LEVEL = 1;
}
