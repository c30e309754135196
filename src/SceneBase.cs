/*
 * Start takes the GameObject's name as the scene name, caches the two controller singletons and,
 * when a GameCtrl exists, logs the screen through it.
 */
using UnityEngine;

public class SceneBase : MonoBehaviour {

	protected string mSceneName;

	protected GameCtrl mGameCtrl;
	protected AudioCtrl mAudioCtrl;

	// Use this for initialization
	public virtual void Start () {
		Start(name);
	}

	/// <summary>
	/// Subclasses can call this with an explicit name in place of the object's own name.
	/// </summary>
	public void Start(string sceneName)
	{
		mSceneName = sceneName;
		setController();
		sendLogScreen ();
	}

	private void setController(){
		mGameCtrl = GameCtrl.GetInstance ();
		mAudioCtrl = AudioCtrl.GetInstance ();
	}

	private void sendLogScreen(){
		if (mGameCtrl != null) {
			mGameCtrl.writeLogScreen(mSceneName);
		}
	}	
	
	private void  OnGUI (){
	}

}
