/*
 * Plays the full-screen cut-in that MainGame creates once every collected-star slot is filled,
 * then hands control back to that game. A 0.5 s tween darkens the "black" sprite. fadeToFin then
 * puts a star effect on each "EyeDrops" child, and 0.3 s later hyperEyeAnimation swaps those
 * sprites for this object's own animation. animationFin undoes the darkening, calls
 * MainGame.hyperEyeTime, removes the effects and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HyperEye : MonoBehaviour {

	GameObject _black;
	GameObject _eyeDropsObj;
	MainGame _mainGame;
	List<GameObject> _starEffectList;

	public void startHeyerEyeAnimation(MainGame mainGame){
		_mainGame = mainGame;
		_black = GameObject.Find("black");
		Hashtable hash = new Hashtable();
		// iTween calls updateHndler by name on each step with a value rising from 0 to 1, then
		// calls fadeToFin by name when the tween completes.
		hash.Add("from" , 0);
		hash.Add("to" , 1);
		hash.Add("time" , 0.5f);
		hash.Add("onupdate" , "updateHndler");
		hash.Add("oncomplete", "fadeToFin");
		iTween.ValueTo(gameObject, hash );
	}

	void updateHndler(float value){
		_black.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, value);
	}

	public void fadeToFin(){
		_eyeDropsObj = GameObject.Find ("EyeDrops");
		_starEffectList = new List<GameObject> ();

		foreach (Transform tf in _eyeDropsObj.transform) {
			GameObject eyeObj = Instantiate (Resources.Load (Const.EFFECT_STAR_PATH), tf.position , Quaternion.identity)as GameObject;
			_starEffectList.Add(eyeObj);
		}

		AudioCtrl.GetInstance ().playSE (Const.SE.ST01_COMP);
		// Invoke also calls by name; the star effects spawned above stay alive until animationFin
		// destroys them.
		Invoke ("hyperEyeAnimation", 0.3f);
	}

	public void hyperEyeAnimation(){
		foreach (Transform tf in _eyeDropsObj.transform) {
			tf.GetComponent<SpriteRenderer>().enabled = false;
		}
		gameObject.GetComponent<SpriteRenderer> ().enabled = true;
		gameObject.GetComponent<Animator> ().enabled = true;
		AudioCtrl.GetInstance ().playSE (Const.SE.POP);
	}

	/// <summary>
	/// Called by the cut-in animation's end event; it must run after hyperEyeAnimation, since it uses
	/// the black sprite, game and star list set earlier.
	/// </summary>
	public void animationFin(){
		gameObject.GetComponent<SpriteRenderer> ().enabled = false;
		gameObject.GetComponent<Animator> ().enabled = false;
		// Alpha returns to 0 so the board is visible again before hyperEyeTime spawns its marks.
		_black.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		_mainGame.hyperEyeTime ();

		foreach(GameObject eff in _starEffectList){
			Destroy(eff);
		}

		Destroy (gameObject);
	}
}
