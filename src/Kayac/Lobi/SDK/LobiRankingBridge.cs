/*
 * Opens the ranking screen by calling a static Java method through Unity's Android bridge.
 */
using UnityEngine;

namespace Kayac.Lobi.SDK{
	public class LobiRankingBridge{
		public static void PresentRanking(){
			using (var bridge_class = new AndroidJavaClass("com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge"))
				bridge_class.CallStatic("presentRanking");
		}
	}
}
