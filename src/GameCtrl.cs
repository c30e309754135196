using UnityEngine;

/// <summary>
/// One instance kept across scene loads: scene changes, the best score, the ranking, ads and screen
/// logs.
/// </summary>
public class GameCtrl : MonoBehaviour {

	// もっとみるボタンを表示するか
	public bool _GameFeatMoreGames;

	// インスタンスを保存するための変数
	private static GameCtrl instance;

	void Awake () {
		if (instance != null){
			Destroy(this);
		}else{
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public static GameCtrl GetInstance(){
		return instance;
	}

	public void loadScene(string pSceneName){
		Application.LoadLevel(pSceneName);
	}

	/// <summary>
	/// Stores the score and returns true only when it beats the best one saved.
	/// </summary>
	public bool setScore(int pScore){
		if (pScore <= PlayerPrefs.GetInt(ConstTable.SC_SCORE)){
			return false;
		}
		PlayerPrefs.SetInt(ConstTable.SC_SCORE, pScore);
		PlayerPrefs.Save();
		return true;
	}

	public void showScoreBoard(string pBoardName){
		Kayac.Lobi.SDK.LobiRankingBridge.PresentRanking();
	}

	public void showIMobileInterstitial(){
		IMobileAds.ShowInterstitial();
	}

	public void showMoreGames(){
		IMobileAds.ShowMoreGames();
	}

	public void writeLogScreen(string pScreenName){
		Debug.Log("Screen: " + pScreenName);
	}
}
