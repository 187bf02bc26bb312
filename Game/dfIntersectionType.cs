/*
 * Declares three intersection results, None, Inside and Intersecting, numbered 0 to 2.
 */
using UnityEngine;

public enum dfIntersectionType
{
	None,
	Inside,
	Intersecting
}
