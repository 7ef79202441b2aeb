using UnityEngine;

/// <summary>
/// Extension class for extra features.
/// </summary>
public static class Epoch {
	/// <summary>
	/// Returns the seconds elapsed since 2017-01-01 (UTC)
	/// </summary>
	/// <returns>The current time in seconds since 2017-01-01</returns>
	public static int Current() {
		System.DateTime epochStart = new System.DateTime(2017, 1, 01, 0, 0, 0, System.DateTimeKind.Utc);
		// The int seconds overflow roughly 68 years after the epoch start.
		return (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
	}

	/// <summary>
	/// Returns the time elapsed since t1 till now.
	/// </summary>
	/// <returns>The elapsed seconds.</returns>
	/// <param name="t1">T1.</param>
	public static int SecondsElapsed(int t1) {
		int t2 = Epoch.Current();
		// The absolute value keeps a timestamp in the future positive.
		int secondsElapsed = t2 - t1;
		return Mathf.Abs(secondsElapsed);
	}

	/// <summary>
	/// Calculate the elapsed time in seconds between t1 and t2
	/// </summary>
	/// <returns>The elapsed seconds.</returns>
	/// <param name="t1">T1.</param>
	/// <param name="t2">T2.</param>
	public static int SecondsElapsed(int t1, int t2) {
		int secondsElapsed = t1 - t2;
		// Argument order does not matter; the result is |t1 - t2|.
		return Mathf.Abs(secondsElapsed);
	}
}
