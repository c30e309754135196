/*
 * Keeps one audio player alive for the whole game: the first instance to wake becomes the static
 * instance, survives scene loads and is reached through GetInstance. Music plays on one source,
 * with the clip picked by index from _BGM. Effects are spread over a pool of sources so several
 * can overlap. Most methods do nothing until an instance exists.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour {

	// BGMの音声ソース
	public AudioSource _AudioSourceBGM;
	// SEの音声ソースの配列
	public AudioSource[] _AudioSourceSE;
	// 再生する効果音の配置ファイル
	public AudioClip[] _SE;
	// 再生するBGMの配置ファイル
	public AudioClip[] _BGM;
	// Z位置固定
	public float _PositionZ = -5;

	// インスタンスを保存するための変数
	private static AudioCtrl instance;
	
	// 生成時処理
	void Awake () {
		
		//すでにインスタンスが存在していれば破棄する。
		if (instance != null){
			// A later copy, such as one in a scene that is loaded again, removes its own
			// component, so calls keep going to the first instance.
			Destroy(this);
		}else{ // インスタンスが無い時は、自身を代入する。
			instance = this;
			
			// シーンを転換しても、オブジェクトを消さないように設定する
			DontDestroyOnLoad(this.gameObject); 
		}
	}

	//　シングルトンを取得
	public static AudioCtrl GetInstance(){
		return instance;
	}

	
	//　BGMを再生する
	public void playBGM(int pBGMNumber){
		if (instance != null){
			_AudioSourceBGM.clip = _BGM[pBGMNumber];
			_AudioSourceBGM.Play();
		}
	}


	//　効果音を再生する
	public void playSE(int pSENumber){
		if (instance != null){
			// An effect with no position plays at the origin with z forced to _PositionZ, for
			// example (0, 0, -5).
			playSE( pSENumber, Vector3.zero, true );
		}
	}

	//　効果音を再生する 位置指定
	public void playSE( int pSENumber, Vector3 pPosition, bool pFlgPositionZ=true ){
		// Takes the first idle source. If none is idle, the effect is dropped.
		for( int i=0; i<_AudioSourceSE.Length; i++) {
			if( _AudioSourceSE[i].isPlaying == false ){
				if( pFlgPositionZ ){
					pPosition.z = _PositionZ;
				}
				_AudioSourceSE[i].transform.position = pPosition;
				_AudioSourceSE[i].clip = _SE[pSENumber];
				_AudioSourceSE[i].Play();
				break;
			}
		}
	}

	//	BGM音をストップする
	public void stopBGM(){
		if (instance != null){
			_AudioSourceBGM.audio.Stop();
		}
	}
	
	//	SE音をストップする
	public void stopSE(int pSEIndex){
		if (instance != null){
			_AudioSourceSE[pSEIndex].audio.Stop();
		}
	}
	
	//	SE音を全てストップする。
	public void stopSEAll(){
		if (instance != null){
			for( int i=0; i<_AudioSourceSE.Length; i++) {
				_AudioSourceSE[i].audio.Stop();
			}
		}
	}
}
