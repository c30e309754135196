/*
 * Opens the ranking screen by calling a static Java method through Unity's Android bridge.
 */
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public class LobiRankingBridge
	{
		public static void PresentRanking()
		{
			// The using block releases the Java class reference once the call returns.
			using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.kayac.lobi.sdk.ranking.unity.LobiRankingBridge"))
			{
				unityPlayerClass.CallStatic("presentRanking");
			}
		}
	}
}
