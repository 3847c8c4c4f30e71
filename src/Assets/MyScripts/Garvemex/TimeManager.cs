using UnityEngine;

public class TimeManager
{
	// The game's time scale: 0 while paused, in get-ready and in the tutorial; 1 when playing.
	public static float scale
	{
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}
}
