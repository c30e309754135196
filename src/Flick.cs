/*
 * Turns mouse presses into taps and flicks for a subclass that sits on a camera. On press it
 * stores the world point, and a ray hitting an Item with one of the two names calls tappedEyeDrop
 * or tappedSpeedDown. On release it sorts the drag with checkFlick and passes the type and the
 * object under the release point to judge.
 */
using UnityEngine;

public abstract class Flick : MonoBehaviour {

	private Vector3 _beforePosition;
	
	//Args:Const.FLICK_TYPE
	protected abstract void judge(Const.FLICK_TYPE pFlickType, GameObject hitObj);
	protected abstract void tappedEyeDrop();
	protected abstract void tappedSpeedDown();
	
	// Use this for initialization
	protected virtual void  Start () {
	
	}
	
	// Update is called once per frame
	protected virtual void  Update () {

		//フリック動作	
		if (Input.GetMouseButtonDown(0)) {			    
			Vector3 v = Input.mousePosition;
			v.z = 10;
			// checkFlick measures the release point against this stored point; both are taken at
			// depth 10 so they can be compared.
			_beforePosition = camera.ScreenToWorldPoint(v);

			// camera is this object's own Camera, so the subclass has to sit on a camera.
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo = new RaycastHit();
			GameObject hitObj = null;

			if (Physics.Raycast(ray, out hitInfo)) {
				hitObj = hitInfo.collider.gameObject;
				if(hitObj.tag == "Item"){
						if(hitObj.name ==  "ItemEyeDrop"){
							AudioCtrl.GetInstance().playSE(6);
							tappedEyeDrop();
						}else if(hitObj.name ==  "ItemSpeedDown"){
							AudioCtrl.GetInstance().playSE(7);
							tappedSpeedDown();
						}
				}
			}
			
		} else if (Input.GetMouseButtonUp(0)) {
			Vector3 v = Input.mousePosition;
			v.z = 10;
			
			Vector3 afterPosition = camera.ScreenToWorldPoint(v);

			Const.FLICK_TYPE type = checkFlick(_beforePosition, afterPosition);
			
			//camera Object
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo = new RaycastHit();
			GameObject hitObj = null;
			
			if (Physics.Raycast(ray, out hitInfo)) {
				hitObj = hitInfo.collider.gameObject;
			}
			
			// hitObj is null when nothing lies under the release point, and it is not the object
			// that was hit at the press.
			judge(type, hitObj);
		}
	}
	
	private Const.FLICK_TYPE checkFlick(Vector3 pBerforePosition, Vector3 pAfterPosition){
		//フリック計算.
		Vector3 tmp = pAfterPosition - pBerforePosition;

		float x = tmp.x;
		float y = tmp.y;

		// For example, a delta of (0.5, 0.8) gives NONE, and (1.5, -0.4) gives RIGHT because |x|
		// is larger; a tie between |x| and |y| goes to the vertical branch.
		if (Mathf.Abs(x) < Const.FLICK_OFFSET && Mathf.Abs(y) < Const.FLICK_OFFSET) {
			return Const.FLICK_TYPE.NONE;
		}
		
		Const.FLICK_TYPE tmpType;
		// どっち側にフリックしたか
		if (Mathf.Abs(x) > Mathf.Abs(y))
		{
			if (x > 0)
				tmpType = Const.FLICK_TYPE.RIGHT;
			else
				tmpType = Const.FLICK_TYPE.LEFT;
		}
		else
		{
			if (y > 0)
				tmpType = Const.FLICK_TYPE.UP;
			else
				tmpType = Const.FLICK_TYPE.DOWN;
		}

		return tmpType;
	}
}
