//タッチアップのボタンコントローラ
//タッチ開始時にボタンが出力され、タッチアップ時に、座標の変化がなければ終了時に[読み方:name]メソッドを読みに行く　ex)nameが"sakana"なら、actionsakanaを呼びにいく
using UnityEngine;

public class TouchUpCtrl : TouchCtrl {
	//GUITextureのEnableがfalseの場合、メソッドが呼ばれないようにしている
	//スプラッシュ挙動回避の為
	private bool mFlgButton;
	//ボタンが押され続けているかどうかを判定している
	private GameObject mBgnObject;
	//離された時に当たったボタン、sendNextで渡す
	private GameObject mTouchHit;
	//ボタンを押していたかを判定
	private bool mFlgButtonDown;

	// Use this for initialization
	public override void Start () {
		base.Start ();
		
		if (_ActionCamera == null) {
			_ActionCamera = Camera.main;
		}
		mDefaultScale = gameObject.transform.localScale;
	}
	
	void Update(){
		
		if (mFlgButton) {
			if (Input.GetMouseButtonDown (0)) {
				GameObject tmpGObj = getTouchGameObject(_ActionCamera);
				
				//if SenderObject == touchedObjecct
				if(gameObject == tmpGObj && gameObject.name == tmpGObj.name){
					// A press only arms the button; the action fires on release.
					mFlgButtonDown = true;
					mBgnObject = tmpGObj;
					ScaleTo(_ScaleUp, SCALE_UP, _ScaleUpSize);
					
				} 
			}
			if(Input.GetMouseButtonUp (0) && mFlgButtonDown){
				GameObject tmpGObj = getTouchGameObject(_ActionCamera);
				//if SenderObject == touchedObjecct
				if(gameObject == tmpGObj && mBgnObject == tmpGObj && gameObject.name == tmpGObj.name){
					if(_isSEShot){
						mAudioCtrl.playSE(_SEIndex);
					}
					mTouchHit = tmpGObj;
					// sendNext sends the message 0.05 s later and reads mTouchHit at that moment.
					Invoke("sendNext", 0.05f);
				}
				// Every armed release scales the button back and disarms it, whether or not the
				// action fired.
				ScaleTo(_ScaleUp, SCALE_DEFAULT, _ScaleUpSize);
				mFlgButtonDown = false;
			}
		} else {
			if (_RecvObject == null) {
				_RecvObject = GameObject.Find (_DefaultName);
			}
			
			// Input waits until a receiver is found, and the lookup repeats each frame until then.
			if (_RecvObject != null) {
				mFlgButton = true;
			}
		}
	}
	
	private void sendNext(){
		sendMessageButtonController(_RecvObject, mTouchHit);
	}
}
