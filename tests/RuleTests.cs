/*
 * Checks the game's core rules by driving the scene through Engine and Play, then reading MainGame
 * state. Each test reopens the game scene first, so no state carries over between tests. The rules
 * covered are tap versus flick, speed and phase steps, score display, the end triggered when a
 * mark reaches the camera, and the end sequence running once.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests {

	static Vector3 point = new Vector3(100, 900, 0);

	/// <summary>
	/// Press and release each get their own frame step, so every drag is one complete gesture
	/// starting from the same point.
	/// </summary>
	static void drag(float dx, float dy) {
		Engine.Press(point);
		Engine.Step(Program.FRAME);
		Engine.Release(point + new Vector3(dx, dy, 0));
		Engine.Step(Program.FRAME);
	}

	[Fact]
	public void ShortDragIsATapAndTheLargerAxisDecidesTheFlick() {
		Play.Open(Const.SCENE_GAME);
		Play.NextMark(Const.CMARK_TYPE.RIGHT);
		// 98 pixels are one world unit at the flick depth.
		drag(90, 90);
		Assert.False(Play.Game._gameOverImage.enabled);
		Assert.Equal(0f, Play.Game._score);
		// Horizontal 150 outweighs vertical 120, so this flick reads as right and scores against
		// the RIGHT mark.
		drag(150, -120);
		Assert.True(Play.Game._score > 0);
		Assert.False(Play.Game._gameOverImage.enabled);
		Play.NextMark(Const.CMARK_TYPE.RIGHT);
		// Vertical 150 now outweighs horizontal 120, so the flick does not match RIGHT and the
		// game ends.
		drag(120, -150);
		Assert.True(Play.Game._gameOverImage.enabled);
	}

	[Fact]
	public void SpeedRisesEveryThirdMarkAndPhasesMoveOneStepAtATime() {
		Play.Open(Const.SCENE_GAME);
		MainGame game = Play.Game;
		FieldInfo phase = typeof(MainGame).GetField("_currentPhase", BindingFlags.NonPublic | BindingFlags.Instance);
		Const.PHASE[] seen = new Const.PHASE[18];
		float[] speed = new float[18];
		// Index 1 holds the state before any nextCreate call, so index n matches the nth mark.
		seen[1] = (Const.PHASE)phase.GetValue(game);
		speed[1] = game._markSpeed;
		for (int count = 2; count < 18; count++) {
			game.nextCreate();
			seen[count] = (Const.PHASE)phase.GetValue(game);
			speed[count] = game._markSpeed;
		}
		// The range 1..7 covers marks one to six: speed 100 for two marks, 150 for three, then
		// 200.
		Assert.Equal(new[] { 100f, 100f, 150f, 150f, 150f, 200f }, speed[1..7]);
		Assert.Equal(Const.PHASE.PAHSE1, seen[4]);
		Assert.Equal(Const.PHASE.PHASE2, seen[12]);
		Assert.Equal(Const.PHASE.PHASE3, seen[17]);
	}

	[Fact]
	public void ScoreRoundsToATenthAndAddsAtLeastOne() {
		Play.Open(Const.SCENE_GAME);
		CMark mark = Play.Marks[0];
		mark.transform.position = new Vector3(0, 0, 500);
		Play.Run(Play.Way(mark));
		// The score text shows one decimal place: 1.0 after the first mark, 1.1 after the second.
		Assert.Equal("1.0", Play.Game._scoreText.text);
		mark = Play.Marks[1];
		mark.transform.position = new Vector3(0, 0, 0.5f);
		Play.Run(Play.Way(mark));
		Assert.Equal("1.1", Play.Game._scoreText.text);
	}

	[Fact]
	public void MarkReachingTheCameraEndsTheGameAfterBrokenGlassAtHighSpeed() {
		Play.Open(Const.SCENE_GAME);
		Play.Marks[0].transform.position = new Vector3(0, 0, -9.9f);
		Play.Wait(0.1f);
		Assert.True(Play.Game._gameOverImage.enabled);
		Assert.False(Play.Game._brokenImage.enabled);

		Play.Open(Const.SCENE_GAME);
		// At BROKEN_SPEED the broken glass shows first, and the game-over image appears only after
		// a further 0.5 seconds.
		Play.Game._markSpeed = Const.BROKEN_SPEED;
		Play.Marks[0].transform.position = new Vector3(0, 0, -9.9f);
		Play.Wait(0.1f);
		Assert.True(Play.Game._brokenImage.enabled);
		Assert.False(Play.Game._gameOverImage.enabled);
		Play.Wait(0.5f);
		Assert.True(Play.Game._gameOverImage.enabled);
	}

	[Fact]
	public void GameOverRunsOnce() {
		Play.Open(Const.SCENE_GAME);
		// Both end paths are called in a row, yet each finishing step must be counted only once.
		Play.Game.gameOver();
		Play.Game.brokenScreen();
		Play.Wait(1.5f);
		Assert.Equal(1, Play.Count("gameOverAnimationFin"));
		Assert.Equal(1, Play.Count("checkNew"));
	}
}
