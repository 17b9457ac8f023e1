// Stand-in for the GameAnalytics plugin: each event is logged, none is sent.
using UnityEngine;

public class GA
{
	public class API
	{
		public class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("GA design: " + eventName);
			}
		}

		public class Business
		{
			public static void NewEvent(string eventName, string currency, int amount)
			{
				Debug.Log("GA business: " + eventName + " " + amount + " " + currency);
			}
		}
	}
}
