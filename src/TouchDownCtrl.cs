/*
 * Fires on press: once a receiver is found, a click on this object plays the sound effect when
 * enabled, sends the action message and scales the button up; any release scales it back.
 */
using UnityEngine;

//タッチダウン系
public class TouchDownCtrl : TouchCtrl {
	//GUITextureのEnableがfalseの場合、メソッドが呼ばれないようにしている
	//スプラッシュ挙動回避の為
	private bool mFlgButton;
	
	// Use this for initialization
	public override void Start () {
		base.Start ();
		
		if (_ActionCamera == null) {
			_ActionCamera = Camera.main;
		}
		mDefaultScale = gameObject.transform.localScale;
		
	}
	
	void Update(){
		
		// Input waits until a receiver exists, and the lookup by _DefaultName repeats each frame
		// until one is found.
		if (mFlgButton) {
			if (Input.GetMouseButtonDown (0)) {
				GameObject tmpGObj = getTouchGameObject(_ActionCamera);
				
				if(gameObject == tmpGObj && gameObject.name == tmpGObj.name){
					
					if(_isSEShot){
						mAudioCtrl.playSE(_SEIndex);
					}
					
					sendMessageButtonController(_RecvObject, tmpGObj);
					ScaleTo(_ScaleUp, SCALE_UP, _ScaleUpSize);
					
				}
			}
			if(Input.GetMouseButtonUp (0)){
				ScaleTo(_ScaleUp, SCALE_DEFAULT, _ScaleUpSize);
				
				
			}
		} else {
			if (_RecvObject == null) {
				_RecvObject = GameObject.Find (_DefaultName);
			}
			
			if (_RecvObject != null) {
				mFlgButton = true;
			}
		}
	}
}
