using UnityEngine;

/// <summary>
/// The game's log switch: writes through Debug.Log only while EnableLog is on.
/// </summary>
public class Debuger
{
	public static bool EnableLog = true;

	public static void Log(object message)
	{
		if (EnableLog)
		{
			Debug.Log(message);
		}
	}
}
