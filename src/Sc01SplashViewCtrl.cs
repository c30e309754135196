/*
 * Splash scene: after SceneBase setup it waits _MoveSecTimer seconds, plays the splash sound,
 * fades the logo in from transparent over one second and waits again. It then loads the home scene
 * if _MoveTitle is true; with the default values that takes 3 + 1 + 3 = 7 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sc01SplashViewCtrl : SceneBase {

	public GameObject _Logo;

	public float _MoveSecTimer	   = 3.0f;
	public bool  _MoveTitle		   = true;

	// Use this for initialization
	public override void Start () 
	{
		base.Start();
		StartCoroutine(loadToNext());
	}

	IEnumerator loadToNext() 
	{
		float af_FadeTime = 1;

		yield return new WaitForSeconds(_MoveSecTimer);

		mAudioCtrl.playSE(Const.SE.SPLASH);

		iTween.FadeFrom(_Logo, 0.0f, af_FadeTime);
		yield return new WaitForSeconds(af_FadeTime);

		yield return new WaitForSeconds(_MoveSecTimer);
		
		if(_MoveTitle == true)
			mGameCtrl.loadScene(ConstTable.SCENE_HOME);

	}
}
