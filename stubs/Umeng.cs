// Stand-in for the Umeng analytics SDK (namespace Umeng): no analytics service is reached; each
// event the game reports is recorded in Analytics.Recorded and logged.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
	public static class Analytics
	{
		public static readonly List<string> Recorded = new List<string>();

		internal static void Record(string entry)
		{
			Recorded.Add(entry);
			Debug.Log("analytics: " + entry);
		}

		public static void Event(string eventId) { Record(eventId); }
		public static void Event(string eventId, string label) { Record(eventId + " " + label); }
	}

	public static class GA
	{
		public enum PaySource { 移动, 联通, 电信 }

		public static void StartLevel(string level) { Analytics.Record("StartLevel " + level); }
		public static void FinishLevel(string level) { Analytics.Record("FinishLevel " + level); }
		public static void FailLevel(string level) { Analytics.Record("FailLevel " + level); }
		/// <summary>
		/// The price argument goes unused in this stub, while the Umeng SDK reports it with the
		/// event. Pay here also leaves out amount and price.
		/// </summary>
		public static void Use(string item, int amount, double price) { Analytics.Record("Use " + item + " " + amount); }
		public static void Buy(string item, int amount, double price) { Analytics.Record("Buy " + item + " " + amount); }
		public static void Pay(double cash, PaySource source, string item, int amount, double price)
		{
			Analytics.Record("Pay " + item + " " + cash + " " + source);
		}
	}
}
