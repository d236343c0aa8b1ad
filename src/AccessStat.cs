/*
 * Enumerates five access states, from none through accsessing to success, fail or retry_wait.
 */
using UnityEngine;

public enum AccessStat
{
	none,
		accsessing,
		success,
		fail,
	retry_wait,
}
