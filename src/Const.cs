/*
 * Holds the enums and constants shared by the other classes: flick and mark directions, audio
 * indexes passed to AudioCtrl, scene names, tuning values and Resources paths.
 */
using UnityEngine;

public class Const {
	/// <summary>
	/// Flick.checkFlick returns one of these; NONE means the drag stayed under FLICK_OFFSET on both
	/// axes.
	/// </summary>
	public enum FLICK_TYPE{
		UP,
		DOWN,
		LEFT,
		RIGHT,
		NONE
	}

	/// <summary>
	/// CMark gives UP, DOWN, LEFT and RIGHT a sprite rotation and an exit direction, while CIRCLE
	/// gets no rotation and leaves through depth.
	/// </summary>
	public enum CMARK_TYPE{
		UP,
		DOWN,
		LEFT,
		RIGHT,
		CIRCLE
	}

	public enum PHASE{
		PAHSE1,
		PHASE2,
		PHASE3,
	}

	/// <summary>
	/// Effect indexes into AudioCtrl._SE; 1 is the button, 6 and 7 the item taps.
	/// </summary>
	public class SE {
		public const int SPLASH       = 0;
		public const int MARK_SPAWN   = 2;
		public const int JUDGE_NORMAL = 3;
		public const int JUDGE_DAMAGE = 4;
		public const int ROTATE       = 5;
		public const int BREAK        = 8;
		public const int RESULT       = 9;
		public const int SP_OK        = 10;
		public const int GET          = 11;
		public const int ST01_COMP    = 12;
		public const int POP          = 13;
	}

	/// <summary>
	/// Music indexes into AudioCtrl._BGM.
	/// </summary>
	public class BGM {
		public const int HOME = 0;
		public const int PLAY = 1;
	}

	//Scene Const ----------
	public const string	SCENE_SPLASH             = "Sc01Splash";
	public const string	SCENE_HOME               = "Sc02Home";
	/// <summary>
	/// SceneCtrl passes this to GameCtrl.loadScene when the start button fires.
	/// </summary>
	public const string	SCENE_GAME               = "GameScene";
	
	//Param Const ------------
	public const string SC_SCORE = "SCORE";
	public const string SC_TYME = "TIME";
	
	/// <summary>
	/// CMark.isOutOfScreen drops a flicked mark once its depth from the camera reaches twice this
	/// value, 2000.
	/// </summary>
	public const float START_Z_POSITON = 1000f;
	
	/// <summary>
	/// Dead zone in world units for Flick.checkFlick; a drag counts as NONE only if both axes stay
	/// under 1.
	/// </summary>
	public const float FLICK_OFFSET = 1f;
	
	public const float BROKEN_SPEED = 1100f;
	
	public const float itemStartPositionX = 5f;
	public const float itemStartPositionY = 2f;
	
	//Resource Path Const -----
	
	public const string C_MARK_PATH = "Prefab/CMark";
	
	public const string CIRCLE_MARK_PATH = "Prefab/CircleMark";
	
	public const string RUN_PATH = "Prefab/RunMan";

	public const string POINT_PATH = "Prefab/Point";
	
	public const string STAR_PATH = "Prefab/Star";
	
	public const string SPEED_DOWN_PATH = "Prefab/SpeedDown";
	public const string CUTIN_HYPER_EYE_PATH = "Prefab/HyperEye";
	public const string EFFECT_STAR_PATH = "Prefab/EffectStar";
	
	/// <summary>
	/// CMark.changeNarrow loads this with Resources.Load, so the path is relative to a Resources
	/// folder.
	/// </summary>
	public const string IMAGE_C2_PATH = "Image/c2";
	public const string IMAGE_CIRCLE_PATH = "Image/circle";

}
