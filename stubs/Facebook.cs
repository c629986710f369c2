// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and analytics service that can't be reached here:
// Init calls back at once, ActivateApp writes a console line.
namespace Facebook.Unity
{
	public delegate void InitDelegate ();

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init (InitDelegate onInitComplete)
		{
			IsInitialized = true;
			onInitComplete ();
		}

		public static void ActivateApp ()
		{
			System.Console.WriteLine ("facebook: app activated");
		}
	}
}
