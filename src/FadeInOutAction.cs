/*
 * Slides and fades groups of objects in and out with iTween. Each array has its own off-screen
 * side: top uses y 10, bottom y -10, right x 13 and left x -13. Within a group, each element
 * starts 0.1 s later than the one before, so the third element (index 2) starts after 0.2 s. Only
 * the movement is staggered; fades start at once and last _FadeSpeed.
 */
using UnityEngine;

public class FadeInOutAction : MonoBehaviour {

	// 上フェードイン要素の配列
	public GameObject[] _fadeInTop;
	// 下フェードイン要素の配列
	public GameObject[] _fadeInBottom;
	//　右フェードイン要素の配列
	public GameObject[] _fadeInRight;
	//　左フェードイン要素の配列
	public GameObject[] _fadeInLeft;

	// 移動速度
	public float _MoveSpeed = 0.4f;
	// フェード速度
	public float _FadeSpeed = 0.2f;

	/// <summary>
	/// Each element starts at its side's coordinate and eases back to where it currently sits,
	/// while its alpha rises from 0.
	/// </summary>
	public void fadeInView(){

		for (int i = 0; i < _fadeInTop.Length; i++) {
			// MoveFrom sets only the named axis, so x stays put for top and bottom elements, and y
			// stays put for left and right ones.
			iTween.MoveFrom(_fadeInTop[i], iTween.Hash( "y", 10f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeFrom(_fadeInTop[i], 0f, _FadeSpeed);
		}
		for (int i = 0; i < _fadeInBottom.Length; i++) {
			iTween.MoveFrom(_fadeInBottom[i], iTween.Hash( "y", -10f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeFrom(_fadeInBottom[i], 0f, _FadeSpeed);
		}
		for (int i = 0; i < _fadeInRight.Length; i++) {
			iTween.MoveFrom(_fadeInRight[i], iTween.Hash( "x", 13f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeFrom(_fadeInRight[i], 0f, _FadeSpeed);
		}
		for (int i = 0; i < _fadeInLeft.Length; i++) {
			iTween.MoveFrom(_fadeInLeft[i], iTween.Hash( "x", -13f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeFrom(_fadeInLeft[i], 0f, _FadeSpeed);
		}
	}

	/// <summary>
	/// This mirrors fadeInView with the same offsets and timing. Each element moves out to its
	/// side's coordinate and fades to alpha 0, and the object is left active.
	/// </summary>
	public void fadeOutView(){

		for (int i = 0; i < _fadeInTop.Length; i++) {
			iTween.MoveTo(_fadeInTop[i], iTween.Hash( "y", 10f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeTo(_fadeInTop[i], 0f, _FadeSpeed);
		}
		for (int i = 0; i < _fadeInBottom.Length; i++) {
			iTween.MoveTo(_fadeInBottom[i], iTween.Hash( "y", -10f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeTo(_fadeInBottom[i], 0f, _FadeSpeed);
		}
		for (int i = 0; i < _fadeInRight.Length; i++) {
			iTween.MoveTo(_fadeInRight[i], iTween.Hash( "x", 13f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeTo(_fadeInRight[i], 0f, _FadeSpeed);
		}
		for (int i = 0; i < _fadeInLeft.Length; i++) {
			iTween.MoveTo(_fadeInLeft[i], iTween.Hash( "x", -13f,"time", _MoveSpeed, "delay", 0.1f * i, "easetype", iTween.EaseType.easeOutQuad));
			iTween.FadeTo(_fadeInLeft[i], 0f, _FadeSpeed);
		}
	}

}
