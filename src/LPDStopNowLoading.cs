/*
 * Turns off the loading display for the element's key, or for "MainGame" when the key is null,
 * then destroys the created prefab.
 */
using UnityEngine;

/// <summary>
/// ローディング表示の停止後、生成したオブジェクトを破棄
/// </summary>
public class LPDStopNowLoading : LPDDefault {

	public override void PostAction()
	{
		base.PostAction();
		
		LoadBase.isLoading(false, element.LPDStopNowLoadingKey != null? element.LPDStopNowLoadingKey : "MainGame");
		Destroy (newpref);

	}
}
