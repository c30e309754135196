/*
 * Home scene: plays the home BGM, shows the more-games button only when the game controller's flag
 * allows it, shows an interstitial ad, and passes button actions to the game controller.
 */
using UnityEngine;

public class Sc02HomeViewCtrl : SceneBase 
{
	public SpriteRenderer  _BtnRanking;
	public GameObject      _BtnGameMore;

	// Use this for initialization
	public override void Start () 
	{
		base.Start();

		mAudioCtrl.playBGM(Const.BGM.HOME);

		_BtnGameMore.SetActive(mGameCtrl._GameFeatMoreGames);

		GameCtrl.GetInstance().showIMobileInterstitial();
	}


	public void actionBtnPlay()
	{
		// The BGM stops before the load; MainGame.Start in the game scene starts its own BGM.
		mAudioCtrl.stopBGM();
		mGameCtrl.loadScene(ConstTable.SCENE_GAME);
	}

	public void actionBtnRanking()
	{
		mGameCtrl.showScoreBoard(ConstTable.SC_SCORE);
	}

	public void actionBtnMoreGames()
	{
		mGameCtrl.showMoreGames();
	}

	public void actionBtnHowToPlay()
	{
	}

}
