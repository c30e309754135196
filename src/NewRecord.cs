/*
 * Holds whether the result is a new record, and shows or hides the child "New" sprite when
 * checkNew runs.
 */
using UnityEngine;

public class NewRecord : MonoBehaviour {

	private bool _newFlg;

	public void setNewFlg(bool flg){
		_newFlg = flg;
	}

	/// <summary>
	/// アニメーション終了時に呼び出される
	/// </summary>
	public void checkNew(){
		Debug.Log ("checkNew ");
		SpriteRenderer newImg = this.transform.FindChild("New").GetComponent<SpriteRenderer>();
		if (_newFlg) {
			newImg.enabled = true;
		} else {
			newImg.enabled = false;	
		}
	}
}
