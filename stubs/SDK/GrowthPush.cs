// Stand-in for the GrowthPush push-notification SDK: a plain stand-in that prints each call (push is not rebuilt).
using System;

public static class GrowthPush
{
	public enum Environment { Development, Production }

	public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
	{
		Console.WriteLine("[GrowthPush] Initialize " + applicationId + " " + environment);
	}

	public static void TrackEvent(string name) { Console.WriteLine("[GrowthPush] TrackEvent " + name); }

	public static void SetDeviceTags() { Console.WriteLine("[GrowthPush] SetDeviceTags"); }

	public static void ClearBadge() { Console.WriteLine("[GrowthPush] ClearBadge"); }
}
