// Stand-in for Flurry analytics (KTFlurry): each event is written as a console line.
public class KTFlurry
{
	public static readonly KTFlurry Instance = new KTFlurry ();

	public void LogEvent (string eventName)
	{
		System.Console.WriteLine ("analytics: " + eventName);
	}
}
