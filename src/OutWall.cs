using UnityEngine;

public class OutWall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <param name="collision">衝突した相手のコライダー情報.</param>
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log("OnCollisionEnter OutWall = "+collision.gameObject.tag);
	}
}
