/*
 * Holds a parameterless constructor and a static Check entry point.
 */
using UnityEngine;

public class VersionCheck
{
	public VersionCheck()
	{
	}

	public static void Check()
	{
	}
}
