// Stand-in for the Metaps offer-wall SDK's Java class net.metaps.sdk.UnityWrapper (reached through
// AndroidJavaClass): a plain stand-in that prints each call (the offer wall is not rebuilt; no offer completes by
// itself). A completed offer reaches the game as the message ReceiverRetrieve with the offer's JSON.
using System;
using System.Text.Json;
using UnityEngine;

namespace net.metaps.sdk
{
	public static class UnityWrapper
	{
		public static bool initialized;

		static UnityWrapper() { EngineHost.Resetting += () => initialized = false; }

		public static void setHandlerName(string name) { Console.WriteLine("[Metaps] setHandlerName " + name); }

		public static int getSdkModeProductionValue() { Console.WriteLine("[Metaps] getSdkModeProductionValue"); return 0; }

		public static int getSdkModeTestValue() { Console.WriteLine("[Metaps] getSdkModeTestValue"); return 1; }

		public static void initialize(string applicationId, bool useReceiver, int mode)
		{
			initialized = true;
			Console.WriteLine("[Metaps] initialize " + applicationId + " " + useReceiver + " " + mode);
		}

		public static bool isInitializationFinished()
		{
			Console.WriteLine("[Metaps] isInitializationFinished " + initialized);
			return initialized;
		}

		public static void launchOfferWall(string endUserId, string scenario) { Console.WriteLine("[Metaps] launchOfferWall"); }

		public static void sendAction(string applicationId) { Console.WriteLine("[Metaps] sendAction " + applicationId); }

		public static void runInstallReport() { Console.WriteLine("[Metaps] runInstallReport"); }

		public static Offer buildOfferFromJson(string json)
		{
			Console.WriteLine("[Metaps] buildOfferFromJson " + json);
			return new Offer(json);
		}
	}

	/// <summary>An offer read from the JSON fields of the same names as its getters without `get`.</summary>
	public class Offer
	{
		readonly JsonElement root;

		public Offer(string json) { root = JsonDocument.Parse(json).RootElement.Clone(); }

		string S(string field) { return root.TryGetProperty(field, out var v) ? v.ToString() : null; }
		int I(string field) { return root.TryGetProperty(field, out var v) ? v.GetInt32() : 0; }

		public string getAppId() { return S("appId"); }
		public string getCampaignId() { return S("campaignId"); }
		public string getPackageName() { return S("packageName"); }
		public string getScenario() { return S("scenario"); }
		public string getAppName() { return S("appName"); }
		public int getRewardForUser() { return I("rewardForUser"); }
		public int getRewardForMedia() { return I("rewardForMedia"); }
		public int getStatus() { return I("status"); }
	}
}
