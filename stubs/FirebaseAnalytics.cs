// Stand-in for the Firebase Analytics service, which no registry serves and which cannot be
// reached here: the screen that the game reports is printed instead of sent.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void SetCurrentScreen(string screenName, string screenClass)
		{
			System.Console.WriteLine("Analytics screen: " + screenName + " (" + screenClass + ")");
		}
	}
}
