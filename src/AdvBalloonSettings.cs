using UnityEngine;

/// <summary>
/// 会話の吹き出し。マークは子の UISprite のスプライト名
/// </summary>
public class AdvBalloonSettings : MonoBehaviour
{
	public void setMark (string mark)
	{
		GetComponentInChildren<UISprite> (true).spriteName = mark;
	}
}
