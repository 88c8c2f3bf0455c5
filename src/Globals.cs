/// <summary>
/// Holds the shared lives cap, five, which is also the default for stored lives.
/// </summary>
public class Globals
{
	public static int maximumLives = 5;
}
