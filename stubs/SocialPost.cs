// Stand-in for the native share plug-in SocialPost (the phone's share sheet), which is not here:
// it logs what it was asked to share and shows nothing.
using UnityEngine;

public class SocialPost {

	public enum SnsType { FACEBOOK, TWITTER }

	public static void BindSnsMessage(string message, string url, SnsType type) {
		Debug.Log("SocialPost " + type + ": " + message + " " + url);
	}
}
