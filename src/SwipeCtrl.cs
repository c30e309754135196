/**
 * スワイプ実装１
 */
using UnityEngine;

public class SwipeCtrl : MonoBehaviour {
	float startTime;
	Vector3 startPos;
	/// <summary>
	/// Sideways drift or a stationary touch clears this, and mouse moves and releases are handled
	/// only while it stays set.
	/// </summary>
	bool couldBeSwipe;

	/// <summary>
	/// Once a swipe fires, input is ignored until the iTween rotation completes.
	/// </summary>
	private bool mTouch = true;
	private bool mTouchRptate = true;

	
	/// <summary>
	/// Largest horizontal drift allowed during a move before the gesture stops counting as a swipe.
	/// </summary>
	public float comfortZone;
	public float minSwipeDist;
	public float maxSwipeTime;

	void Update() {	
		
		if(mTouch){
	    	if(iPhoneInput.touchCount > 0)
	    	{
	        // Only the first touch is tracked.
	        iPhoneTouch touch = iPhoneInput.touches[0];

	        switch (touch.phase)
	        {
	            case iPhoneTouchPhase.Began:
	                touchBegan(touch.position);
	                break;
	            case iPhoneTouchPhase.Moved:
	                touchMove(touch.position);
	                break;
	            case iPhoneTouchPhase.Stationary:
	                touchStationary();
	                break;
	            case iPhoneTouchPhase.Ended:
	                touchEnded(touch.position);
	                break;

	        }
	    	}
		
		
			if (Input.GetMouseButtonDown(0)){
				touchBegan(Input.mousePosition);
			}else if(Input.GetMouseButton(0) && couldBeSwipe){
				touchMove(Input.mousePosition);
			}else if(Input.GetMouseButtonUp(0) && couldBeSwipe){
				touchEnded(Input.mousePosition);
			}
		}
	}
	
	void touchBegan(Vector3 pPosition){
		Debug.Log("swipe:touchBegan");
    	couldBeSwipe = true;
    	startPos = pPosition;
    	startTime = Time.time;
    }
     
    void touchMove(Vector3 pPosition){
    	Debug.Log("swipe:touchMove");
    	// Only horizontal drift is compared with comfortZone, so the vertical swipe is not limited here.
    	if (Mathf.Abs(pPosition.x - startPos.x) > comfortZone){
    		couldBeSwipe = false;
    	}
    }

    void touchStationary(){
    	Debug.Log("swipe:touchStationary");
    	couldBeSwipe = false;
    }

    void touchEnded(Vector3 pPosition){
    	Debug.Log("swipe:touchEnded");
    	// 速度の計算
		float swipeTime = Time.time - startTime;
		// 距離計算
		float swipeDist = (pPosition - startPos).magnitude;
		
		Debug.Log("swipeDist:"+swipeDist+" Time: "+swipeTime);
		
		// With maxSwipeTime 0.5 and minSwipeDist 50, a release 0.3 s after the press and 80 pixels
		// away counts as a swipe; the distance includes both axes.
		if ((couldBeSwipe) && (swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist))
		{
			// スワイプ動作準備
			float value=Mathf.Sign(pPosition.y - startPos.y);
			Debug.Log("swiipe!!:"+value);
			
			mTouch = false;

			// A downward drag turns the object +180 degrees about y and an upward one -180, each
			// over 0.8 s; no vertical change counts as up.
			if(pPosition.y < startPos.y){
				iTween.RotateAdd(gameObject,iTween.Hash("y",180f,"time",0.8f,"oncomplete","endedRotation"));
			}else{
				iTween.RotateAdd(gameObject,iTween.Hash("y",-180f,"time",0.8f,"oncomplete","endedRotation"));
			}
			
		}
	}  
	
	/// <summary>
	/// iTween's oncomplete calls this by name, which turns input back on.
	/// </summary>
	private void endedRotation(){
		mTouch = true;
	}
}
