/*
 * Tracks a UI frame time that ignores time scale, so UI timing keeps running while the game is
 * slowed or paused.
 */
using UnityEngine;

public static class tk2dUITime
{
	public static float deltaTime
	{
		get
		{
			return _deltaTime;
		}
	}

	public static void Init()
	{
		tk2dUITime.lastRealTime = Time.realtimeSinceStartup;
		tk2dUITime._deltaTime = Time.maximumDeltaTime;
	}

	public static void Update()
	{
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		// A near-zero time scale would make the division below unusable, so real elapsed time is
		// used instead, capped at 1/15 s.
		if (Time.timeScale < 0.001f)
		{
			tk2dUITime._deltaTime = Mathf.Min(1f / 15f, (float)(realtimeSinceStartup - tk2dUITime.lastRealTime));
		}
		else
		{
			tk2dUITime._deltaTime = Time.deltaTime / Time.timeScale;
		}
		tk2dUITime.lastRealTime = realtimeSinceStartup;
	}

	private static double lastRealTime;

	private static float _deltaTime = 0.0166666675f;
}
