/*
 * Base for button controllers. getTouchGameObject casts a ray from a camera to find what is under
 * the pointer, and subclasses compare the result with their own object.
 * sendMessageButtonController then calls "action" plus a method name on the receiver, and ScaleTo
 * pulses the button with iTween. Subclasses must set mDefaultScale before ScaleTo runs.
 */
using UnityEngine;

//基底クラス
public class TouchCtrl : MonoBehaviour {
	
	//付随させるGUITexture
	public GameObject _RecvObject;
	//メソッド以外のサウンド
	public bool _isSEShot;
	//タッチ時のSE番号
	public int _SEIndex = 1;
	//呼ばれるメソッド
	public string _RecvMethod = string.Empty;
	
	//タッチ用のカメラを設定できる isNull:main
	public Camera _ActionCamera;
	//デフォルトの付随させるゲームオブジェクトの名前
	public string _DefaultName = "SceneCtrl";
	
	//Scale UP
	public bool _ScaleUp = true;
	public float _ScaleUpSize = 1.1f;
	protected string SCALE_UP = "UP";
	protected string SCALE_DEFAULT = "DEFAULT";
	protected Vector3 mDefaultScale;
	
	protected AudioCtrl mAudioCtrl;
	
	// Use this for initialization
	public virtual void Start () {
		mAudioCtrl = AudioCtrl.GetInstance ();
	}
	
	//タッチしたゲームオブジェクトを取得
	public GameObject getTouchGameObject() {
		return getTouchGameObject(Camera.main, Vector3.zero);
	}
	public GameObject getTouchGameObject(Vector3 pPosition) {
		return getTouchGameObject(Camera.main, pPosition);
	}
	public GameObject getTouchGameObject(Camera pCamera) {
		return getTouchGameObject(pCamera, Vector3.zero);
	}
	
	public GameObject getTouchGameObject(Camera pCamera, Vector3 pPosition) {
		Ray ray;
		
		// Vector3.zero stands for the current mouse position, so a real screen point at the origin
		// can't be passed in.
		if (pPosition == Vector3.zero) {
			ray = pCamera.ScreenPointToRay (Input.mousePosition);
		} else {
			ray = pCamera.ScreenPointToRay (pPosition);
		}
		
		RaycastHit hit = new RaycastHit ();
		
		// Anything farther than 10000 units counts as no hit, and the method returns null.
		if(Physics.Raycast (ray, out hit,10000)){
			return hit.collider.gameObject;
		}
		return null;
	}
	
	public void sendMessageButtonController(GameObject pRecvObject, GameObject pValue) {
		// An empty _RecvMethod takes the sender's name and keeps it for later calls, so a button
		// named Start calls actionStart; a receiver without that method is skipped.
		if (_RecvMethod.Length == 0) {
			_RecvMethod = pValue.name;
		}
		pRecvObject.SendMessage ("action" + _RecvMethod, pValue, SendMessageOptions.DontRequireReceiver);
	}
	
	//ScaleTo
	public void ScaleTo(bool pScaleUp, string pPt, float pScaleUpSize){
		if (pScaleUp) {
			if (pPt == SCALE_UP) {
				//scaleUp
				Vector3 tmpScale = mDefaultScale;
				// Only x and y scale, so a default scale of (2,2,1) at 1.1 tweens to (2.2,2.2,1)
				// in 0.2 s; nothing happens when pScaleUp is false.
				tmpScale.x = tmpScale.x * pScaleUpSize;
				tmpScale.y = tmpScale.y * pScaleUpSize;
				iTween.ScaleTo(gameObject, tmpScale, 0.2f);
			}else if(pPt == SCALE_DEFAULT){
				iTween.ScaleTo(gameObject, mDefaultScale, 0.2f);
			}
		}
	}
}
