/*
 * Checks single game scripts in isolation. Each test empties the shared world with Play.Fresh and
 * builds bare objects holding only the script and what it reads. It then moves time forward with
 * Play.Wait or Engine.Step and reads back positions, colours, angles, activity and the captured
 * log.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The view, swipe, effect and wall scripts: each on an object of its own, stepped through frames.
/// </summary>
public class ComponentTests {

	/// <summary>
	/// Returns the renderer rather than the object, so tests can read its colour and reach its
	/// transform directly.
	/// </summary>
	static SpriteRenderer sprite(string name) { return new GameObject(name).AddComponent<SpriteRenderer>(); }

	[Fact]
	public void FadeInOutActionSlidesAndFadesItsGroups() {
		Play.Fresh();
		FadeInOutAction fade = new GameObject("View").AddComponent<FadeInOutAction>();
		SpriteRenderer top = sprite("Top"), left = sprite("Left");
		fade._fadeInTop = new[] { top.gameObject };
		fade._fadeInLeft = new[] { left.gameObject };
		// Both unused groups share one empty array, so only the top and left objects take part.
		fade._fadeInBottom = fade._fadeInRight = new GameObject[0];
		fade.fadeInView();
		// Started from the origin, the top group is expected 10 units up and the left group 13
		// units left, both fully transparent.
		Assert.Equal(new Vector3(0, 10, 0), top.transform.position);
		Assert.Equal(new Vector3(-13, 0, 0), left.transform.position);
		Assert.Equal(0f, top.color.a);
		// Half a second is expected to be enough for both the slide and the fade to finish.
		Play.Wait(0.5f);
		Assert.Equal(Vector3.zero, top.transform.position);
		Assert.Equal(1f, left.color.a);

		fade.fadeOutView();
		Play.Wait(0.5f);
		Assert.Equal(new Vector3(0, 10, 0), top.transform.position);
		Assert.Equal(new Vector3(-13, 0, 0), left.transform.position);
		Assert.Equal(0f, left.color.a);
	}

	[Fact]
	public void FlushActionFlashesThenRestoresTheColour() {
		Play.Fresh();
		SpriteRenderer sr = sprite("Flash");
		sr.color = new Color(1, 0, 0, 1);
		FlushAction flush = sr.gameObject.AddComponent<FlushAction>();
		flush._Speed = 0.2f;
		// With _Speed at 0.2, the test expects gray 0.3 seconds after the flash starts, white at
		// 0.5, and the original red again by 1.4.
		Play.Wait(0.1f);
		flush.FlushSprite();
		Play.Wait(0.3f);
		Assert.Equal(Color.gray, sr.color);
		Play.Wait(0.2f);
		Assert.Equal(Color.white, sr.color);
		Play.Wait(0.9f);
		Assert.Equal(new Color(1, 0, 0, 1), sr.color);
	}

	[Fact]
	public void SwipeCtrlTurnsHalfATurnAndBlocksInputUntilTheTurnEnds() {
		Play.Fresh();
		SwipeCtrl swipe = new GameObject("Card").AddComponent<SwipeCtrl>();
		swipe.comfortZone = 50;
		swipe.minSwipeDist = 100;
		swipe.maxSwipeTime = 0.5f;
		// Two quick downward drags of 200 pixels, each over three frames, are above minSwipeDist
		// and inside maxSwipeTime, and the second comes while the first turn is still running.
		for (int i = 0; i < 2; i++) {
			Engine.Press(new Vector3(320, 600, 0));
			Engine.Step(Program.FRAME);
			Input.mousePosition = new Vector3(320, 500, 0);
			Engine.Step(Program.FRAME);
			Engine.Release(new Vector3(320, 400, 0));
			Engine.Step(Program.FRAME);
		}
		Play.Wait(1f);
		// A single half turn means the second swipe was ignored.
		Assert.Equal(180f, swipe.transform.eulerAngles.y);

		// Held for one second, twice maxSwipeTime, so this upward drag must leave the angle at
		// 180.
		Engine.Press(new Vector3(320, 400, 0));
		Play.Wait(1f);
		Engine.Release(new Vector3(320, 600, 0));
		Play.Wait(1f);
		Assert.Equal(180f, swipe.transform.eulerAngles.y);
	}

	[Fact]
	public void EffectHelpersTurnOrbitRestartAndRemoveTheirObjects() {
		Play.Fresh();
		CFX2_AutoRotate spin = new GameObject("Spin").AddComponent<CFX2_AutoRotate>();
		CFX_Demo_RandomDir random = new GameObject("Random").AddComponent<CFX_Demo_RandomDir>();
		CFX_Demo_RotateCamera orbit = new GameObject("Orbit").AddComponent<CFX_Demo_RotateCamera>();
		orbit.transform.position = new Vector3(0, 0, -10);
		orbit.rotationCenter = new GameObject("Centre").transform;
		GameObject holder = new GameObject("Holder");
		holder.AddComponent<CFX_AutodestructWhenNoChildren>();
		new GameObject("Child").transform.parent = holder.transform;

		GameObject effect = new GameObject("Effect");
		ParticleSystem ps = effect.AddComponent<ParticleSystem>();
		effect.AddComponent<CFX_ShurikenThreadFix>();
		effect.AddComponent<CFX_AutoDestructShuriken>();
		GameObject kept = new GameObject("Kept");
		ParticleSystem brief = kept.AddComponent<ParticleSystem>();
		brief.duration = 0.8f;
		brief.Play();
		kept.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		// Emission is off when the effect is made, and it is expected on, with the system alive,
		// after two frames.
		Assert.False(ps.enableEmission);
		Engine.Step(Program.FRAME);
		Engine.Step(Program.FRAME);
		Assert.True(ps.enableEmission && ps.IsAlive(true));

		Assert.InRange(random.transform.eulerAngles.y, 0, 360);
		Assert.Equal(0f, random.transform.eulerAngles.x);
		Play.Wait(0.5f);
		Assert.True(effect != null && kept.activeSelf && holder != null);
		// Pausing the orbit for half a second is why it moved through fewer frames than the spin.
		CFX_Demo_RotateCamera.rotating = false;
		Play.Wait(0.5f);
		CFX_Demo_RotateCamera.rotating = true;
		// 32 frames of 40 degrees a second; the orbit turned 30 degrees a second for 17 frames.
		Assert.Equal(32 * 40 / 30f, spin.transform.eulerAngles.y, 2);
		// Turning (0,0,-10) about the origin by 17 degrees round the up axis gives z = -10·cos 17°
		// and x = -10·sin 17°, since Cross(up, v) is (-10, 0, 0).
		Assert.Equal(-10 * System.Math.Cos(17 * Mathf.Deg2Rad), orbit.transform.position.z, 2);
		Assert.Equal(-10 * System.Math.Sin(17 * Mathf.Deg2Rad), orbit.transform.position.x, 2);
		// Past its 0.8 second duration, the system marked OnlyDeactivate is switched off rather
		// than destroyed.
		Assert.False(kept.activeSelf);
		Play.Wait(0.5f);
		Assert.True(effect == null);
		Assert.True(holder != null);
		// The holder survives while it has a child and is expected gone once its last child is
		// destroyed.
		Object.Destroy(holder.transform.FindChild("Child").gameObject);
		Play.Wait(0.1f);
		Assert.True(holder == null);
	}

	[Fact]
	public void OutWallLogsTheTagOfWhatTouchesIt() {
		Play.Fresh();
		new GameObject("OutWall").AddComponent<BoxCollider>().gameObject.AddComponent<OutWall>();
		GameObject item = new GameObject("Item");
		item.tag = "Item";
		item.AddComponent<BoxCollider>();
		item.transform.position = new Vector3(3, 0, 0);
		Play.Wait(0.1f);
		Assert.Equal(0, Play.Count("OnCollisionEnter"));
		// Three units apart the boxes do not touch, but at half a unit they overlap, and exactly
		// one line naming the item's tag is expected.
		item.transform.position = new Vector3(0.5f, 0, 0);
		Play.Wait(0.1f);
		Assert.Equal(1, Play.Count("OnCollisionEnter OutWall = Item"));
	}
}
