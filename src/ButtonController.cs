/*
 * Handles button taps: loading the game or home scene, and opening more games. It also posts the
 * score from mainGame to social services.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour {

	public MainGame mainGame;

	public void actionBtnStart(){
		Debug.Log( "tappStart");
		Application.LoadLevel(Const.SCENE_GAME);
	}
	public void actionRetry(){
		Debug.Log( "tappRetry");
		// Effects still playing on the persistent audio player are stopped before the game scene
		// reloads.
		AudioCtrl.GetInstance().stopSEAll();
		Application.LoadLevel(Const.SCENE_GAME);
	}
	public void actionTitle(){
		Debug.Log( "tappTitle");
		Application.LoadLevel(Const.SCENE_HOME);
	}
	public void actionRecommend(){
		GameCtrl.GetInstance().showMoreGames();
	}

	// SNS投稿
	public void actionFacebook(){
		// The score is read when the button is tapped, so it reflects the game just finished.
		SocialPost.BindSnsMessage ("視力検査アプリ\n私の視力は " + mainGame._score + " でした。", "https://store.example/app/sample-app", SocialPost.SnsType.FACEBOOK );
	}
	public void actionTwitter(){
		SocialPost.BindSnsMessage ("視力検査アプリ\n私の視力は " + mainGame._score + " でした。\n#EyeTest", "https://store.example/app/sample-app", SocialPost.SnsType.TWITTER );
	}
}
