/*
 * Moves a mark toward the camera from where it spawned and, once flicked, sends it away until it
 * leaves the view and is destroyed. Awake caches the camera, its MainGame component, the child
 * sprites and the spawn position. startMove then begins the approach, and moveFlickWay replaces
 * the approach with the flick-out move. Update applies whichever move its flags select, and a mark
 * that passes the camera calls MainGame.brokenScreen before it is destroyed. startMove must run
 * before moveFlickWay, because setRotation picks the damage sprite that moveFlickWay shows.
 */
using UnityEngine;

public class CMark : MonoBehaviour {

	[SerializeField] private Camera _mainCamera;
	[SerializeField] private MainGame _mainGame;
	[SerializeField] private Transform _cMarkSprite;
	[SerializeField] private Const.CMARK_TYPE _cMarkType;
	[SerializeField] private float _speed;
	[SerializeField] private bool _startFlg;
	[SerializeField] private bool _flickMoveFlg;
	[SerializeField] private Vector3 flickWay; 
	[SerializeField] public Vector3 _startPosition;
	[SerializeField] private SpriteRenderer _damageSprite;
	[SerializeField] private SpriteRenderer _runMan; 

	// Use this for initialization
	void Awake () {
		_mainCamera = GameObject.Find ("Main Camera").camera;
		_mainGame = _mainCamera.GetComponent<MainGame> ();
		_cMarkSprite = this.transform.FindChild("CMarkSprite");
		_runMan = this.transform.FindChild("runMan").GetComponent<SpriteRenderer>();
		// The spawn position fixes the approach direction for the mark's whole life, so it has to
		// be read before any movement.
		_startPosition = this.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Dividing the spawn position by its z makes z fall by _speed per second while x and y
		// shrink in step, so x and y reach 0 as z does. For example, a spawn at (2,1,1000) with
		// speed 100 moves by (-0.2,-0.1,-100) each second and arrives after 10 s; the step is in
		// the object's own space.
		if (_startFlg) {
			//スピードの計算：画面から遠ざかると早く感じるので、スピードを調節
			transform.Translate((-1) * new Vector3(_startPosition.x / _startPosition.z, _startPosition.y / _startPosition.z, 1) * Time.deltaTime * _speed);
			
			// Getting past the camera's z counts as reaching the screen.
			if (transform.position.z < _mainCamera.transform.position.z) {
				_mainGame.brokenScreen();
				Destroy (this.gameObject);
			}
		}


		if (_flickMoveFlg) {
			// A circle flips the z part and heads back into depth at three times the speed, still
			// pulling x and y toward 0; every other type leaves along flickWay at three times the
			// speed.
			if (_cMarkType == Const.CMARK_TYPE.CIRCLE) {
				transform.Translate((-1) * new Vector3(_startPosition.x / _startPosition.z, _startPosition.y / _startPosition.z, -1) * Time.deltaTime * _speed * 3);
			} else {
				transform.Translate (flickWay * Time.deltaTime * _speed * 3);
			}
				
			if(isOutOfScreen()){
				Destroy(this.gameObject);
			}
		}
	}

	/// <summary>
	/// Rotate is relative, so each call adds to the sprite's current angle; setRotation also picks
	/// the damage sprite for the type.
	/// </summary>
	public void startMove(Const.CMARK_TYPE pType, float pSpeed){
		_cMarkType = pType;
		_speed = pSpeed;
		_startFlg = true;
		setRotation(_cMarkType);

		GetComponent<AudioSource>().Play();

	}
	

	/// <summary>
	/// Maps the type to an exit direction, hides the runner, shows the damage sprite chosen in
	/// setRotation and stops the approach sound.
	/// </summary>
	public void moveFlickWay(){
		switch (_cMarkType) {
			case Const.CMARK_TYPE.UP:
				this.flickWay = Vector3.up;
				break;
			case Const.CMARK_TYPE.DOWN:
				this.flickWay = Vector3.down;
				break;
			case Const.CMARK_TYPE.LEFT:
				this.flickWay = Vector3.left;
				break;
			case Const.CMARK_TYPE.RIGHT:
				this.flickWay = Vector3.right;
				break;
			case Const.CMARK_TYPE.CIRCLE:
				this.flickWay = Vector3.back;
				break;
		}
		//ダメージ表示にする
		//ランマンを消す．消えた瞬間に．

		_runMan.enabled = false;
		//ダメージ状態のアクティブ化
		_damageSprite.enabled = true;
		//画面外へ向けてＣマークを移動

		_startFlg = false;
		_flickMoveFlg = true;
		GetComponent<AudioSource>().Stop();
	}

	public Const.CMARK_TYPE getCMarkType(){
		return _cMarkType;
	}
	
	//マークの向きを調整
	private void setRotation(Const.CMARK_TYPE pType){
		switch (pType) {
			case Const.CMARK_TYPE.UP:
				_cMarkSprite.Rotate(new Vector3(0,0,90));
				this._damageSprite = this.transform.FindChild("damage_up").GetComponent<SpriteRenderer>();
				break;
			

			case Const.CMARK_TYPE.DOWN:
				_cMarkSprite.Rotate (new Vector3 (0, 0, 270));
				this._damageSprite = this.transform.FindChild("damage_down").GetComponent<SpriteRenderer>();
				break;
			
			case Const.CMARK_TYPE.LEFT:
				_cMarkSprite.Rotate(new Vector3(0,0,180));
				this._damageSprite = this.transform.FindChild("damage_left").GetComponent<SpriteRenderer>();
				break;

			case Const.CMARK_TYPE.RIGHT:
				_cMarkSprite.Rotate(new Vector3(0,0,0));
				this._damageSprite = this.transform.FindChild("damage_right").GetComponent<SpriteRenderer>();
				break;

			case Const.CMARK_TYPE.CIRCLE:
				this._damageSprite = this.transform.FindChild("damage").GetComponent<SpriteRenderer>();
				break;
		}
	}
	
	//スクリーンの範囲外に出たかど判定
	private bool isOutOfScreen() {
		Vector3 screenPos = _mainCamera.WorldToViewportPoint(this.transform.position);

		// Viewport x and y run 0 to 1 across the view, so the 0.1 margin lets the mark leave
		// fully; z is depth from the camera, cut at 2000, which is twice START_Z_POSITON.
		if(screenPos.x <= -0.1f || screenPos.x >= 1.1f || screenPos.y <= -0.1f || screenPos.y >= 1.1f || screenPos.z >= Const.START_Z_POSITON*2){
			return true;
		}

		return false;
	}

	/// <summary>
	/// Only slows a mark that is still approaching, for example 200 to 100; repeated calls keep
	/// halving it.
	/// </summary>
	public void speedDown(){
		if(_startFlg){
			this._speed = this._speed/2;
		}
	}
	
	/// <summary>
	/// Swaps the mark's image for the sprite loaded from the Resources path Image/c2.
	/// </summary>
	public void changeNarrow(){
		Sprite image = Resources.Load(Const.IMAGE_C2_PATH, typeof(Sprite)) as Sprite;
		_cMarkSprite.GetComponent<SpriteRenderer>().sprite = image;
	}

	/// <summary>
	/// Switches the colliders on the mark sprite and on the runner together, so taps can hit both
	/// or neither.
	/// </summary>
	public void enableBoxCollider(bool enableFlg){
		_cMarkSprite.gameObject.GetComponent<BoxCollider>().enabled = enableFlg;
		_runMan.gameObject.GetComponent<BoxCollider>().enabled = enableFlg;
	}
}
