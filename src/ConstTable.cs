/*
 * Static strings: scene names used for scene loading, and keys such as the one passed to the score
 * board.
 */
using UnityEngine;


public class ConstTable : MonoBehaviour {

	public static string SCENE_SPLASH = "Sc01Splash";
	public static string SCENE_HOME	  = "Sc02Home";
	public static string SCENE_GAME	  = "GameScene";

	public static string SC_SCORE	  = "SCORE";
	public static string SC_TYME	  = "TIME";
}
