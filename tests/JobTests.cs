/*
 * End-to-end tests that start the whole game through Play.Open and drive it with text commands
 * such as tap, wait and flick. Play.Open resets the world and begins at the splash, so the kept
 * controllers exist before any other scene loads. The tests check loaded scenes, playing clips,
 * sprite and collider states, saved prefs and lines in the captured log. Services outside the
 * game, such as sharing, rankings and ads, are checked only by counting the text they log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What the game does, each through the scenes that the start builds.
/// </summary>
public class JobTests {

	[Fact]
	public void SplashLoadsHomeAfterItsWaits() {
		Play.Open(Const.SCENE_SPLASH);
		// At 3.2 seconds the splash sound is expected to be playing and the logo partway through
		// its fade, with alpha strictly between 0 and 1.
		Play.Wait(3.2f);
		Assert.Contains(AudioCtrl.GetInstance()._AudioSourceSE, s => s.isPlaying && s.clip.name == "se_splash");
		Assert.InRange(GameObject.Find("Logo").GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
		// Home is expected to load between 6.9 and 7.2 seconds after the start, with the splash
		// screen logged once before that.
		Play.Wait(3.7f);
		Assert.Equal(Const.SCENE_SPLASH, Application.loadedLevelName);
		Assert.Equal(1, Play.Count("Screen: Sc01Splash"));
		Play.Wait(0.3f);
		Assert.Equal(Const.SCENE_HOME, Application.loadedLevelName);
	}

	[Fact]
	public void HomePlaysMusicHidesMoreGamesWhenOffAndLogsTheScreen() {
		Play.Open(Const.SCENE_SPLASH);
		// This is set after the splash has made the kept GameCtrl but before home loads, so home
		// reads the feature as off.
		GameCtrl.GetInstance()._GameFeatMoreGames = false;
		Application.LoadLevel(Const.SCENE_HOME);
		Play.Wait(0.1f);
		AudioSource bgm = AudioCtrl.GetInstance()._AudioSourceBGM;
		Assert.True(bgm.isPlaying);
		Assert.Equal("bgm_home", bgm.clip.name);
		// GameObject.Find skips inactive objects, so null here means the button is hidden or was
		// never made.
		Assert.Null(GameObject.Find("BtnMoreGames"));
		Assert.Equal(1, Play.Count("Screen: Sc02Home"));
		Assert.Equal(1, Play.Count("interstitial ad asked"));
	}

	[Fact]
	public void HomeButtonsReachTheirReceivers() {
		Play.Open(Const.SCENE_HOME);
		// Each tap is followed by a short wait because these buttons act a moment after release,
		// and the touch test below finds nothing logged until 0.1 seconds pass.
		Play.Run("tap BtnRanking", "wait 0.1", "tap BtnMoreGames", "wait 0.1", "tap BtnHowToPlay", "wait 0.1");
		Assert.Equal(1, Play.Count("LobiRankingBridge.presentRanking"));
		Assert.Equal(1, Play.Count("more games wall asked"));
		Play.Run("tap BtnPlay", "wait 0.1");
		Assert.Equal(Const.SCENE_GAME, Application.loadedLevelName);
		Assert.Equal("bgm_play", AudioCtrl.GetInstance()._AudioSourceBGM.clip.name);

		Play.Open(Const.SCENE_HOME);
		// No wait follows, because BtnTapToStart acts on press and the game scene is already
		// loaded.
		Play.Run("tap BtnTapToStart");
		Assert.Equal(1, Play.Count("SceneCtrl Action:BtnTapToStart"));
		Assert.Equal(Const.SCENE_GAME, Application.loadedLevelName);
	}

	[Fact]
	public void RightFlickScoresFromDepthAndMakesTheNextMark() {
		Play.Open(Const.SCENE_GAME);
		// The game starts with exactly one mark, and Single fails otherwise.
		CMark first = Play.Marks.Single();
		Play.Run(Play.Way(first));
		// A first correct flick is expected to score 2.0 and show it in a floating Point label,
		// and to bring a new mark far off, beyond z 990.
		Assert.Equal("2.0", Play.Game._scoreText.text);
		Assert.Equal("+ 2.0", GameObject.Find("Point(Clone)").GetComponent<TextMesh>().text);
		Assert.False(Play.Game._gameOverImage.enabled);
		Assert.Contains(Play.Marks, m => m != first && m.transform.position.z > 990);
	}

	[Fact]
	public void TapClearsARoundMarkAndEndsTheGameOnACMark() {
		Play.Open(Const.SCENE_GAME);
		// NextMark replaces the marks until a round one comes, so the tap lands on a single known
		// mark.
		CMark circle = Play.NextMark(Const.CMARK_TYPE.CIRCLE);
		Play.Run("tap CMarkSprite");
		// A cleared round mark stops taking taps because the collider on its sprite is turned off.
		Assert.False(circle.transform.FindChild("CMarkSprite").GetComponent<BoxCollider>().enabled);
		Assert.Contains(Play.Marks, m => m != circle);
		Assert.False(Play.Game._gameOverImage.enabled);

		// Tapping a C mark, which must be flicked instead, is expected to end the game.
		Play.NextMark(Const.CMARK_TYPE.LEFT);
		Play.Run("tap CMarkSprite");
		Assert.True(Play.Game._gameOverImage.enabled);
	}

	[Fact]
	public void WrongFlickShowsTheResultAndNewOnlyForABestScore() {
		Play.Open(Const.SCENE_GAME);
		CMark first = Play.Marks.Single();
		Play.Run(Play.Way(first));
		// Flicking up, or down when the mark asks for up, never matches the mark, so this flick is
		// always wrong.
		Play.Run("flick " + (Play.Marks.Last().getCMarkType() == Const.CMARK_TYPE.UP ? "down" : "up"), "wait 1.5");
		Assert.Equal("あなたの視力は 2.0 です。", Play.Game._resultText.text);
		Assert.True(Play.Game._resultText.GetComponent<MeshRenderer>().enabled);
		Assert.True(Play.Shown("New"));
		Assert.True(Play.Game._resultButtons.activeSelf);
		// The best score is kept as ten times the shown value, so 2.0 gives 20, and setScore
		// refuses a value equal to it.
		Assert.Equal(20, PlayerPrefs.GetInt(ConstTable.SC_SCORE));
		Assert.False(GameCtrl.GetInstance().setScore(20));

		Play.Run("tap Retry", "wait 0.1");
		// Straight after Retry the first flick is wrong and scores 0.0, so New stays hidden and
		// the saved 20 is left as it was.
		Play.Run("flick " + (Play.Marks.Single().getCMarkType() == Const.CMARK_TYPE.UP ? "down" : "up"), "wait 1.5");
		Assert.Equal("あなたの視力は 0.0 です。", Play.Game._resultText.text);
		Assert.False(Play.Shown("New"));
		Assert.Equal(20, PlayerPrefs.GetInt(ConstTable.SC_SCORE));
	}

	[Fact]
	public void EyeDropsLightTheStarsThenHyperEyeBringsTenMarksClearedByOneFlick() {
		Play.Open(Const.SCENE_GAME);
		MainGame game = Play.Game;
		for (int i = 0; i < 3; i++) {
			game._starObj.transform.position = new Vector3(0, 2, 0);
			Play.Run("tap ItemEyeDrop");
			// Each tap lights one more held star, and the third tap also brings the HyperEye.
			Assert.True(game._possessStars[i].enabled);
			Assert.Equal(i == 2, GameObject.Find("HyperEye(Clone)") != null);
		}
		// After three seconds the HyperEye is gone and ten marks of one type are in play.
		Play.Wait(3f);
		Assert.Null(GameObject.Find("HyperEye(Clone)"));
		CMark[] bonus = Play.Marks;
		Assert.Equal(10, bonus.Length);
		Assert.Single(bonus.Select(m => m.getCMarkType()).Distinct());
		// One flick in their shared direction is expected to clear all ten for at least 14 points,
		// or 1.4 each, without ending the game.
		Play.Run(Play.Way(bonus[0]));
		Assert.Contains(AudioCtrl.GetInstance()._AudioSourceSE, s => s.isPlaying && s.clip.name == "se_rotate");
		Assert.True(game._score >= 10 * 1.4f);
		Assert.False(game._gameOverImage.enabled);
	}

	[Fact]
	public void SpeedDownHalvesTheMarksOnScreenAndToCome() {
		Play.Open(Const.SCENE_GAME);
		MainGame game = Play.Game;
		CMark mark = Play.Marks.Single();
		float z = mark.transform.position.z;
		Play.Wait(1f);
		// This is the distance travelled in one second, measured before and after the item and
		// compared to one decimal place.
		float before = z - mark.transform.position.z;
		game._speedDownObj.transform.position = new Vector3(0, 2, 0);
		Play.Run("tap ItemSpeedDown");
		z = mark.transform.position.z;
		Play.Wait(1f);
		Assert.Equal(before / 2, z - mark.transform.position.z, 1);
		Assert.Equal(50f, game._markSpeed);
	}

	[Fact]
	public void ResultButtonsRetryGoHomeAndShareTheScore() {
		Play.Open(Const.SCENE_GAME);
		// The score is set directly and the game is ended by hand, so the share text carries 1.5,
		// and the one second wait lets the result buttons appear.
		Play.Game._score = 1.5f;
		Play.Game.gameOver();
		Play.Run("wait 1", "tap Facebook", "tap Twitter", "tap Recommend", "wait 0.1");
		Assert.Equal(1, Play.Count("SocialPost FACEBOOK: 視力検査アプリ\n私の視力は 1.5 でした。"));
		Assert.Equal(1, Play.Count("SocialPost TWITTER: 視力検査アプリ\n私の視力は 1.5 でした。"));
		Assert.Equal(1, Play.Count("more games wall asked"));

		MainGame old = Play.Game;
		Play.Run("tap Retry", "wait 0.1");
		// The old MainGame compares equal to null, as destroyed objects do, so Retry reloaded the
		// scene and built a fresh one.
		Assert.True(old == null);
		Assert.Equal(0f, Play.Game._score);
		Assert.DoesNotContain(AudioCtrl.GetInstance()._AudioSourceSE, s => s.isPlaying);

		Play.Game.gameOver();
		Play.Run("wait 1", "tap Title", "wait 0.1");
		Assert.Equal(Const.SCENE_HOME, Application.loadedLevelName);
	}

	[Fact]
	public void TouchUpFiresOnlyWhenPressAndReleaseLandOnItAndTouchDownOnPress() {
		Play.Open(Const.SCENE_HOME);
		Camera view = Camera.main;
		Vector3 ranking = view.WorldToScreenPoint(GameObject.Find("BtnRanking").transform.position);
		Engine.Press(ranking);
		Engine.Step(Program.FRAME);
		// One frame after the press the button has not grown, but after 0.3 seconds held it is
		// larger than 1.05.
		Assert.True(GameObject.Find("BtnRanking").transform.localScale.x == 1);
		Play.Wait(0.3f);
		Assert.True(GameObject.Find("BtnRanking").transform.localScale.x > 1.05f);
		// It is released away from the button, so the press alone must not fire.
		Engine.Release(new Vector3(10, 10, 0));
		Play.Wait(0.3f);
		Assert.Equal(0, Play.Count("presentRanking"));

		Engine.Press(new Vector3(10, 10, 0));
		Engine.Step(Program.FRAME);
		// Pressed elsewhere and released on the button, so this must not fire either.
		Engine.Release(ranking);
		Play.Wait(0.3f);
		Assert.Equal(0, Play.Count("presentRanking"));

		Play.Run("tap BtnRanking");
		Assert.Equal(0, Play.Count("presentRanking"));
		Play.Wait(0.1f);
		Assert.Equal(1, Play.Count("presentRanking"));
		Assert.Contains(AudioCtrl.GetInstance()._AudioSourceSE, s => s.isPlaying && s.clip.name == "se_button");

		// A press alone is enough for BtnTapToStart, unlike the ranking button.
		Engine.Press(view.WorldToScreenPoint(GameObject.Find("BtnTapToStart").transform.position));
		Engine.Step(Program.FRAME);
		Assert.Equal(1, Play.Count("SceneCtrl Action:BtnTapToStart"));
	}

	[Fact]
	public void AudioCtrlKeepsTheFirstInstanceAndTakesTheFirstIdleSource() {
		Play.Open(Const.SCENE_HOME);
		AudioCtrl first = AudioCtrl.GetInstance();
		AudioCtrl second = new GameObject("Another").AddComponent<AudioCtrl>();
		// After a zero-length step the newer AudioCtrl compares equal to null, so it was
		// destroyed, and GetInstance still gives the first.
		Engine.Step(0);
		Assert.Same(first, AudioCtrl.GetInstance());
		Assert.True(second == null);

		// Sources are taken first idle from index 0, so GET takes 0, POP takes 1, and once 0 is
		// stopped RESULT takes 0 again.
		first.playSE(Const.SE.GET);
		first.playSE(Const.SE.POP);
		Assert.Equal("se_get", first._AudioSourceSE[0].clip.name);
		Assert.Equal("se_pop", first._AudioSourceSE[1].clip.name);
		first.stopSE(0);
		first.playSE(Const.SE.RESULT);
		Assert.Equal("se_result", first._AudioSourceSE[0].clip.name);
		// Filling sources 2 onward leaves the last one playing, so there is a free source for
		// every call.
		for (int i = 2; i < first._AudioSourceSE.Length; i++) first.playSE(Const.SE.GET);
		Assert.True(first._AudioSourceSE[first._AudioSourceSE.Length - 1].isPlaying);
		first.stopSEAll();
		first.stopBGM();
		Assert.DoesNotContain(first._AudioSourceSE, s => s.isPlaying);
		Assert.False(first._AudioSourceBGM.isPlaying);
	}
}
