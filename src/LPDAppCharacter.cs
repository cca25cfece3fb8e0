/*
 * Adds an AppCharacter to the created prefab after the default post-steps, but only when the
 * prefab lacks one.
 */
using UnityEngine;

/// <summary>
/// バトルキャラ（プレイヤー・敵・ギミック）の配置デコレータの共通部分：生成したプレハブに AppCharacter を持たせる
/// </summary>
public class LPDAppCharacter : LPDDefault
{
	public LPDAppCharacter() : base()
	{
	}

	public override void PostAction()
	{
		base.PostAction();
		// The check keeps a prefab that already has one from getting a second AppCharacter.
		if (newpref.GetComponent<AppCharacter>() == null)
		{
			newpref.AddComponent<AppCharacter>();
		}
	}
}
