/*
 * Runs one round of the flick game: it spawns marks, judges each flick or tap against them, adds
 * score on a hit and ends the round on a miss. Awake fills the phase thresholds that
 * getCurrentPhase reads, and Start spawns the first mark. Each correct judge calls nextCreate,
 * which clears the mark list and calls createMark, so speed, phase and item spawns all advance
 * with the creation count. Tapping the star item fills _possessStars, and filling the last slot
 * hands off to a HyperEye cut-in, which calls back hyperEyeTime to spawn ten marks at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ゲームメイン
/// </summary>
public class MainGame : Flick {

	public GameObject _header;			//ヘッダー
	public TextMesh _scoreText;			//Score表示
	public SpriteRenderer _gameOverImage;	//GameOver
	public TextMesh _resultText;		//リザルト
	public GameObject _resultButtons;	//リザルト下のボタン
	public GameObject _starObj;			//スター
	public GameObject _speedDownObj;		//SpeedDown
	public SpriteRenderer _brokenImage;	//破壊時の背景画像
	/// <summary>
	/// Collected-star slots, filled in array order by tappedEyeDrop; an enabled renderer marks a
	/// filled slot, and gameOver and hyperEyeTime disable all of them.
	/// </summary>
	public SpriteRenderer[] _possessStars;
	[SerializeField]
	private List<GameObject> _targetCMarkList;	//動かす対象のリスト
	/// <summary>
	/// Passed to each new CMark in startMove; createMark adds _speedUpInterval on every third
	/// creation, and tappedSpeedDown halves it.
	/// </summary>
	public float _markSpeed = 100f;		//喚起ポイントが移動するスピード
	public float _speedUpInterval = 50f;	//スピードアップしていくスピード
	[SerializeField]
	private int _createCount;				//Createされた数
	public float _score;					//スコア

	[SerializeField]
	private Const.PHASE _currentPhase;					//ゲームフェイズ
	/// <summary>
	/// Creation count at which PHASE2 and PHASE3 begin; setPhase fills it once.
	/// </summary>
	private Dictionary<Const.PHASE, int> _phaseDict;	//フェイズ切り替えポイント

	private bool _gameOverFlg;				//GameOverしたかどうか
	/// <summary>
	/// Set while an item is crossing the screen, so createMark launches at most one of each kind at
	/// a time.
	/// </summary>
	private bool _starMovingFlg;
	private bool _speedDownMovingFlg;

	void Awake () {
		_targetCMarkList = new List<GameObject>();
		_phaseDict = new Dictionary<Const.PHASE, int>();

		_createCount = 0;
		_score = 0;
		_gameOverFlg = false;
		_currentPhase = Const.PHASE.PAHSE1;
		_brokenImage.enabled = false;
		_starMovingFlg = false;
		_speedDownMovingFlg = false;

		// Must run before createMark in Start, because getCurrentPhase indexes this dictionary; a
		// second call would throw on the duplicate keys.
		setPhase();
	}

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		AudioCtrl.GetInstance ().playBGM (Const.BGM.PLAY);	//BGM再生
		createMark ();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	/// <summary>
	/// 喚起ポイント作成
	/// </summary>
	public void createMark(){
		_createCount++;
		// The count is raised first, so with the default values the 3rd mark already moves at 150,
		// the 6th at 200 and the 9th at 250.
		if ( (_createCount % 3) == 0 ) {
			_markSpeed = _markSpeed + _speedUpInterval;	//３つ作成されたらスピードをアップしていく
		}


		//初期位置をランダム指定
		float x = 0f;
		float y = 0f;
		bool circleFlg = false;
		bool narrowFlg = false;

		Const.PHASE currentPhase = getCurrentPhase ();
		if (currentPhase != Const.PHASE.PAHSE1) {
			x = Random.Range (-200f, 200f);
			y = Random.Range (-350f, 350f);
			circleFlg = true;

			if(currentPhase == Const.PHASE.PHASE3){
				//スター出現
				int flg = Random.Range(1, 6);
				if( flg == 1 && _starMovingFlg == false){
					_starMovingFlg = true;
					int ran = Random.Range(1,3);
					float from = Const.itemStartPositionX;
					// ran is 1 or 2 and picks the side; the tween heads to -from, so the item
					// crosses to the opposite edge.
					if( ran == 1){
						from = -Const.itemStartPositionX;
					}
					float high = Random.Range(-Const.itemStartPositionY,Const.itemStartPositionY);
					_starObj.transform.localPosition = new Vector3(from, high, 0);
					Hashtable hash = new Hashtable();
					hash.Add("x" , -1 * from);
					hash.Add("time" , 4.5f);
					hash.Add("islocal" , true);
					hash.Add("easetype" , iTween.EaseType.linear);
					hash.Add("oncomplete" , "starMoveFin");
					hash.Add("oncompletetarget" , gameObject);
					iTween.MoveTo(_starObj , hash);
				}

				//紅葉きそうめん出現
				if(_markSpeed >= 800 && _speedDownMovingFlg == false){
					flg = Random.Range(1, 7);
					if( flg == 1 ){
						_speedDownMovingFlg = true;
						int ran = Random.Range(1,3);
						float from = Const.itemStartPositionX;
						if( ran == 1){
							from = -Const.itemStartPositionX;
						}
						float high = Random.Range(-Const.itemStartPositionY,Const.itemStartPositionY);
						_speedDownObj.transform.localPosition = new Vector3(from, high, 0);
						Hashtable hash = new Hashtable();
						hash.Add("x" , -1 * from);
						hash.Add("time" , 3.5f);
						hash.Add("islocal" , true);
						hash.Add("easetype" , iTween.EaseType.linear);
						hash.Add("oncomplete" , "speedDownFin");
						hash.Add("oncompletetarget" , gameObject);
						iTween.MoveTo(_speedDownObj , hash);
					}
				}

				// One phase 3 mark in five is narrowed, but only when the chosen type is not
				// CIRCLE.
				flg = Random.Range(1, 6);
				if( flg == 1 ){
					narrowFlg = true;
				}
			}
		}

		Const.CMARK_TYPE type = getCmarkType (circleFlg);

		if (type == Const.CMARK_TYPE.CIRCLE) {
			GameObject target = Instantiate (Resources.Load (Const.CIRCLE_MARK_PATH), new Vector3 (x, y, Const.START_Z_POSITON), Quaternion.identity)as GameObject;
			target.GetComponent<CMark>().startMove(type , _markSpeed);
			_targetCMarkList.Add(target);
		} else {
			GameObject target = Instantiate (Resources.Load (Const.C_MARK_PATH), new Vector3 (x, y, Const.START_Z_POSITON), Quaternion.identity)as GameObject;
			
			if(narrowFlg){
				Debug.Log("narrowFlg");
				target.GetComponent<CMark>().changeNarrow();
			}
			
			target.GetComponent<CMark>().startMove(type , _markSpeed);
			_targetCMarkList.Add(target);
		}
	}

	void starMoveFin(){
		_starMovingFlg = false;
	}

	void speedDownFin(){
		_speedDownMovingFlg = false;
	}

	/// <summary>
	/// ランダムでタイプを返す
	/// </summary>
	Const.CMARK_TYPE getCmarkType(bool circleFlg){
		Const.CMARK_TYPE type = Const.CMARK_TYPE.UP;
		if (circleFlg) {		//円形が必ず１つ入る
			// Five outcomes, each with one chance in five: 1 to 3 give DOWN, LEFT and RIGHT, 4
			// gives CIRCLE and 0 gives UP.
			int ran = Random.Range(0,5);
			switch(ran){
			case 1:
				type = Const.CMARK_TYPE.DOWN;
				break;
			case 2:
				type = Const.CMARK_TYPE.LEFT;
				break;
			case 3:
				type = Const.CMARK_TYPE.RIGHT;
				break;
			case 4:
				type = Const.CMARK_TYPE.CIRCLE;
				break;
			default:
				type = Const.CMARK_TYPE.UP;
				break;
			}
		} else {
			// Four outcomes, with 0 giving UP, so circles occur only when circleFlg is true.
			int ran = Random.Range(0,4);
			switch(ran){
			case 1:
				type = Const.CMARK_TYPE.DOWN;
				break;
			case 2:
				type = Const.CMARK_TYPE.LEFT;
				break;
			case 3:
				type = Const.CMARK_TYPE.RIGHT;
				break;
			default:
				type = Const.CMARK_TYPE.UP;
				break;
			}
		}
		return type;
	}

	/// <summary>
	/// フェイズ切り替え
	/// </summary>
	void setPhase(){
		// PHASE2 starts at a creation count from 5 to 12 and PHASE3 at one from 13 to 17; with 8
		// and 15, the 8th mark is the first of phase 2 and the 15th the first of phase 3.
		int flg2 = Random.Range (5, 13);
		int flg3 = Random.Range (13, 18);

		_phaseDict.Add (Const.PHASE.PHASE2, flg2);
		_phaseDict.Add (Const.PHASE.PHASE3, flg3);
	}

	Const.PHASE getCurrentPhase(){
		// Advances at most one phase per call; the PHASE2 threshold is at most 12 and the PHASE3
		// threshold at least 13, so no phase is skipped.
		if (_currentPhase == Const.PHASE.PAHSE1) {
			int phase = _phaseDict [Const.PHASE.PHASE2];
			if (_createCount >= phase) {
				_currentPhase = Const.PHASE.PHASE2;
			}
		}
		else if (_currentPhase == Const.PHASE.PHASE2) {
			int phase = _phaseDict [Const.PHASE.PHASE3];
			if (_createCount >= phase) {
				_currentPhase = Const.PHASE.PHASE3;
			}
		}

		return _currentPhase;
	}

	/// <summary>
	/// 判定
	/// </summary>
	/// <param name="pFlickType">P flick type.</param>
	/// <param name="hitObj">Hit object.</param>
	protected override void judge(Const.FLICK_TYPE pFlickType , GameObject hitObj){
		// A destroyed mark compares equal to null under Unity's rules, and in that case the input
		// is ignored.
		GameObject target = _targetCMarkList [0];
		if (target == null) {
			return;
		}
		CMark targetCMark = target.GetComponent<CMark> ();

		//まだリザルトシーンではないとき
		if (pFlickType == Const.FLICK_TYPE.NONE || _gameOverImage.enabled) {
			if (hitObj == null) {
				return;
			}

			if (hitObj.name == "CMarkSprite" || hitObj.name == "runMan") {
				if(targetCMark.getCMarkType() == Const.CMARK_TYPE.CIRCLE){
					AudioCtrl.GetInstance().stopSE(Const.SE.MARK_SPAWN);
					AudioCtrl.GetInstance().playSE(Const.SE.JUDGE_NORMAL);
					targetCMark.enableBoxCollider(false);
					targetCMark.moveFlickWay();
					
					nextCreate();
				}else{
					AudioCtrl.GetInstance().playSE(Const.SE.JUDGE_DAMAGE);
					targetCMark.enableBoxCollider(false);
					gameOver();
				}
			}
			return;
		}

		//倒したら判定
		if (targetCMark.getCMarkType () == convertTypeFlickToCmark (pFlickType)) {
			AudioCtrl.GetInstance().stopSE(Const.SE.MARK_SPAWN);
			if(_targetCMarkList.Count>1){
			   AudioCtrl.GetInstance().playSE(Const.SE.ROTATE);
			}else{
		       AudioCtrl.GetInstance().playSE(Const.SE.JUDGE_NORMAL);
			}

			foreach(GameObject c in _targetCMarkList){
				setScore(c);
				c.GetComponent<CMark> ().moveFlickWay ();
				c.GetComponent<CMark>().enableBoxCollider(false);
			}
			nextCreate ();
		} else {
			AudioCtrl.GetInstance().playSE(Const.SE.JUDGE_DAMAGE);
			foreach(GameObject c in _targetCMarkList){
				c.GetComponent<CMark>().enableBoxCollider(false);
			}
			gameOver();
		}
	}

	/// <summary>
	/// GameOver
	/// </summary>
	public void gameOver(){
		Debug.Log ("gameOver");
		// The flag makes repeated calls, such as the delayed one from brokenScreen, run the end
		// sequence only once.
		if (_gameOverFlg == false) {	//二重で判定されたら通らない
			_gameOverFlg = true;

			stopItems();
			AudioCtrl.GetInstance().stopBGM();
			_header.SetActive(false);

			foreach(SpriteRenderer star in _possessStars){
				star.enabled = false;
			}

			_gameOverImage.enabled = true;

			Hashtable hash = new Hashtable();
			hash.Add("x" , 0);
			hash.Add("time" , 0.7f);
			hash.Add("islocal" , true);
			hash.Add("easetype" , iTween.EaseType.linear);
			hash.Add("oncomplete" , "gameOverAnimationFin");
			hash.Add("oncompletetarget" , gameObject);
			iTween.RotateTo(_gameOverImage.gameObject , hash);

			// At or above BROKEN_SPEED, the cracked background fades from alpha 1 to 0.2 over 0.2
			// s through tweenAlpha.
			if (_markSpeed >= Const.BROKEN_SPEED) {
				iTween.ValueTo(this.gameObject, iTween.Hash("from" , 1 , "to" , 0.2f , "time", 0.2f , "onupdate" , "tweenAlpha"));
			}
		}
	}

	void tweenAlpha(float value){
		_brokenImage.color = new Color(1, 1, 1, value);
	}

	public void brokenScreen(){
		// Fast rounds show the cracked image and play BREAK, then end 0.5 s later through Invoke;
		// slower rounds end at once.
		if (_markSpeed >= Const.BROKEN_SPEED) {
			AudioCtrl.GetInstance ().playSE (Const.SE.BREAK);
			_brokenImage.enabled = true;
			Invoke ("gameOver", 0.5f);
		} else {
			gameOver();
		}
	}

	/// <summary>
	/// ゲームオーバーアニメーション終了時
	/// </summary>
	void gameOverAnimationFin(){
		Debug.Log("gameOverAnimationFin");
		_resultText.GetComponent<MeshRenderer> ().enabled = true;	//Resultを表示

		_resultText.text = "あなたの視力は "+_score.ToString("F1")+" です。";

		//スコアを登録
		bool newRecord = GameCtrl.GetInstance().setScore( (int)(_score * 10) );
		_resultText.gameObject.GetComponent<NewRecord>().setNewFlg( newRecord );

		_resultText.gameObject.GetComponent<Animation> ().Play ();
		_resultButtons.SetActive (true);
		
		AudioCtrl.GetInstance().playSE(Const.SE.RESULT);			//リザルトSE
		GameCtrl.GetInstance().showIMobileInterstitial();			//広告を出す
	}


	/// <summary>
	/// スコア設定
	/// </summary>
	void setScore(GameObject target){
		float baseTime = 50f;
		// Deeper marks score more: a z of 250 gives 250/50*0.1 = 0.5, and any result that rounds
		// to 0 is raised to 0.1.
		float addScore = ((target.transform.position.z)/baseTime)*0.1f;		//暫定計算
		addScore = Mathf.Round(addScore * 10) / 10;
		if (addScore == 0) {
			addScore = 0.1f;
		}
		_score += addScore;

		_scoreText.text = _score.ToString("F1");

		CMark cmark = target.GetComponent<CMark>();
		Vector3 startPos = cmark._startPosition;
		// For a nonzero start z this reduces to the start x and y scaled by 0.01, so (100, -200)
		// gives (1, -2, 0).
		Vector3 uiPos = new Vector3(startPos.x/startPos.z, startPos.y/startPos.z, 0)*startPos.z*0.01f;
		GameObject pointEffect = Instantiate (Resources.Load (Const.POINT_PATH), uiPos, Quaternion.identity)as GameObject;
		pointEffect.GetComponent<TextMesh> ().text = "+ " + addScore.ToString("F1");

		Hashtable hash = new Hashtable();
		hash.Add("y" , 0.5f);
		hash.Add("time" , 1f);
		iTween.MoveBy( pointEffect , hash);
		// Removed after 0.5 s, before its 1 s upward move finishes.
		Destroy(pointEffect , 0.5f);
	}

	Const.CMARK_TYPE convertTypeFlickToCmark(Const.FLICK_TYPE pFlickType){
		// Any flick type without a case maps to UP; judge calls this only when the type is not
		// NONE.
		Const.CMARK_TYPE type = Const.CMARK_TYPE.UP;
		switch(pFlickType){
		case Const.FLICK_TYPE.UP:
			type = Const.CMARK_TYPE.UP;
			break;
		case Const.FLICK_TYPE.DOWN:
			type = Const.CMARK_TYPE.DOWN;
			break;
		case Const.FLICK_TYPE.LEFT:
			type = Const.CMARK_TYPE.LEFT;
			break;
		case Const.FLICK_TYPE.RIGHT:
			type = Const.CMARK_TYPE.RIGHT;
			break;
		}

		return type;
	}


	protected override void tappedSpeedDown(){
		Debug.Log ("tappSpeedDown");
		_speedDownMovingFlg = false;
		iTween.Stop(_speedDownObj);
		_speedDownObj.transform.position = new Vector3(Const.itemStartPositionX , 0, 0);
		// Halves the speed for future marks, so 800 becomes 400 and can drop below the 800
		// speed-down threshold again; marks already moving slow down through speedDown.
		_markSpeed = _markSpeed / 2;
		foreach (GameObject target in _targetCMarkList) {
			if (target != null) {
				target.GetComponent<CMark> ().speedDown ();
			}	
		}
		AudioCtrl.GetInstance ().playSE (Const.SE.SP_OK);
	}

	protected override void tappedEyeDrop(){
		Debug.Log ("tapStar");
		bool isStarComp = false;
		_starMovingFlg = false;
		iTween.Stop(_starObj);
		_starObj.transform.position = new Vector3(Const.itemStartPositionX , 0, 0);

		// Fills the first empty slot; filling the last one, such as index 2 of three, completes
		// the set.
		for (int i = 0; i < _possessStars.Length; i++) {
			SpriteRenderer star = _possessStars [i];
			if( star.enabled == false){
				star.enabled = true;
				if( i == (_possessStars.Length-1) ){
					isStarComp = true;
				}

				break;
			}
		}

		if (isStarComp) {
			Debug.Log("StarComp");
			foreach(GameObject target in _targetCMarkList){
				Destroy(target);
			}
			stopItems();
			_header.SetActive(false);

			GameObject hyperEye = Instantiate( Resources.Load(Const.CUTIN_HYPER_EYE_PATH)) as GameObject;
			hyperEye.GetComponent<HyperEye>().startHeyerEyeAnimation(this);
		}
		AudioCtrl.GetInstance ().playSE (Const.SE.GET);
	}

	public void hyperEyeTime(){
		Debug.Log("hyperEyeTime");

		_header.SetActive(true);
		foreach(SpriteRenderer star in _possessStars){
			star.enabled = false;
		}

		// One type for all ten marks, never CIRCLE, so one flick in judge clears them together;
		// the list is replaced rather than cleared.
		Const.CMARK_TYPE type = getCmarkType(false);
		_targetCMarkList = new List<GameObject> ();
		for (int i = 0; i < 10; i++) {
			//初期位置をランダム指定
			float x = Random.Range (-200f, 200f);
			float y = Random.Range (-350f, 350f);

			GameObject target = Instantiate (Resources.Load (Const.C_MARK_PATH), new Vector3 (x, y, Const.START_Z_POSITON), Quaternion.identity)as GameObject;

			target.GetComponent<CMark>().startMove(type , 300f);
			_targetCMarkList.Add(target);
		}

	}

	/// <summary>
	/// 次のコントローラ作成
	/// </summary>
	public void nextCreate(){
		// Only the references are dropped, so the newly created mark becomes index 0 for judge.
		_targetCMarkList.Clear ();
		createMark ();
	}

	/// <summary>
	/// スター停止
	/// </summary>
	void stopItems(){
		// Stops both item tweens and parks the items at the start x, so neither keeps moving after
		// game over or during the cut-in.
		iTween.Stop(_starObj);
		_starObj.transform.position = new Vector3(Const.itemStartPositionX , 0, 0);
		iTween.Stop(_speedDownObj);
		_speedDownMovingFlg = false;
		_speedDownObj.transform.position = new Vector3(Const.itemStartPositionX , 0, 0);
	}
}
