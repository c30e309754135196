/*
 * Makes a sprite flash by switching between two colours, then puts back the colour it had at
 * Start. With _Count 6 and _Speed 0.1, the colours go gray, white, gray, white, gray, white over
 * 0.6 s, and then the original colour returns.
 */
using UnityEngine;
using System.Collections;

public class FlushAction : MonoBehaviour {

	
	//　スプライトレンダラーキャッシュ
	private SpriteRenderer mSr;
	//　元色キャッシュ
	private Color mColor;
	//　フラッシュフラグ
	private bool mFlush;
	//　フラッシュ回数
	public int _Count = 6;
	//　フラッシュ速さ
	public float _Speed = 0.1f;
	//　色１
	public Color _Start = Color.gray;
	//　色２
	public Color _End = Color.white;

	void Start () {

		//　スプライトレンダラー取得
		mSr = this.gameObject.GetComponent<SpriteRenderer>();
		//　色を取得
		mColor = mSr.color;
		//　フラグを設定
		mFlush = false;
	}

	//　フラッシュ
	public void FlushSprite() {
		// The sprite starts from its original colour so each flash begins the same way.
		mSr.color = mColor;
		mFlush = true;
		StartCoroutine ( execFlush() );
	}

	//　フラッシュする
	private IEnumerator execFlush() {
		
		int i = 0;
		while ( i < _Count ) {
			
			yield return new WaitForSeconds (_Speed);

			if( mFlush ){
				mSr.color = _Start;
			}else{
				mSr.color = _End;
			}

			// Flipping the flag after each step makes the two colours alternate.
			mFlush = !mFlush;

			i++;
		}
		mSr.color = mColor;
	}

}
