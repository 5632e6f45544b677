// Stand-in for the GameAnalytics SDK (GA): a design event is written to the log instead of being sent.
public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName) { UnityEngine.Debug.Log("analytics: " + eventName); }
		}
	}
}
