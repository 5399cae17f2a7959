// Stand-in for the Lobi ranking SDK (Kayac.Lobi.SDK bridges and the Java class
// com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge): a plain stand-in (sign-in is not rebuilt; the player is a
// signed-in guest). The best score per ranking is kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreBridge
	{
		public static bool IsReady()
		{
			Console.WriteLine("[Lobi] IsReady true");
			return true;
		}
	}

	public static class LobiRankingAPIBridge
	{
		/// <summary>Best score by ranking id; cleared on EngineHost.Resetting.</summary>
		public static readonly Dictionary<string, long> Best = new Dictionary<string, long>();

		static LobiRankingAPIBridge() { EngineHost.Resetting += Best.Clear; }

		/// <summary>Keeps the better score and answers by sending `callback` (a JSON text) to the object named `objectName`.</summary>
		public static void SendRanking(string objectName, string callback, string rankingId, long score)
		{
			if (!Best.TryGetValue(rankingId, out long best) || score > best) Best[rankingId] = score;
			Console.WriteLine("[Lobi] SendRanking " + rankingId + " " + score + " (best " + Best[rankingId] + ")");
			GameObject target = GameObject.Find(objectName);
			if (target) target.SendMessage(callback, "{\"status\":0,\"rankingId\":\"" + rankingId + "\",\"score\":" + score + "}");
		}
	}
}

namespace com.kayac.lobi.sdk.ranking.unity
{
	/// <summary>The Java class reached through AndroidJavaClass.</summary>
	public static class LobiRankingBridge
	{
		public static void presentRanking()
		{
			var lines = new List<string>();
			foreach (var pair in Kayac.Lobi.SDK.LobiRankingAPIBridge.Best) lines.Add(pair.Key + "=" + pair.Value);
			Console.WriteLine("[Lobi] presentRanking " + string.Join(" ", lines));
		}
	}
}
