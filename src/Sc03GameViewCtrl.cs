using UnityEngine;

/// <summary>
/// Adds nothing beyond SceneBase's start.
/// </summary>
public class Sc03GameViewCtrl : SceneBase 
{
	// Use this for initialization
	public override void Start () 
	{
		base.Start();
	}
}
