/*
 * TouchCtrl sends "action" plus the button's name here, so a button named BtnTapToStart loads the
 * game scene.
 */
using UnityEngine;

public class SceneCtrl : MonoBehaviour {

	private GameCtrl mGameCtrl;
	private AudioCtrl mAudioCtrl;

	// Use this for initialization
	void Start () {
		setController ();
	}

	private void setController(){
		mGameCtrl = GameCtrl.GetInstance ();
		mAudioCtrl = AudioCtrl.GetInstance ();
	}

	//ゲーム開始を押したとき
	public void actionBtnTapToStart(GameObject pObject){
		Debug.Log ("SceneCtrl Action:" + pObject.name);
		mGameCtrl.loadScene (Const.SCENE_GAME);
	}
}
