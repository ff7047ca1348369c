// Stand-in for ClockStone's AudioController (plays and stops sounds by audio id).
// There is no sound device here: Play and Stop accept the id and do nothing else.
public static class AudioController
{
	public static void Play(string audioID)
	{
	}

	public static void Stop(string audioID)
	{
	}
}
