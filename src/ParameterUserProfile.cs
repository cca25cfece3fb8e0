/*
 * Every frame, it shows nickname, level, money and paid stones from the static OwnerProfile. It
 * also turns each registered badge on or off by reading the UserProfile field named by its
 * Parameter. SetOwnerProfile records the UTC day so that isJumpToTitle can detect a date change.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤー情報の表示 (ロビーの上)。OwnerProfile は読み込んだ自分のプロフィール (なければ null)。
/// バッジ (AttachParameter) は Parameter の名前のプロフィールの値が 0 より大きい時に出す
/// </summary>
public class ParameterUserProfile : MonoBehaviour
{
	public static UserProfile OwnerProfile;
	public static ParameterUserProfile instance;
	// プロフィールを読んだ日 (UTC)。日が変わればログインボーナスのためにタイトルへ戻す
	static DateTime loadedDay;

	public UILabel nickname, level, money, stone;
	List<LPDSendMessageTelegram> badges = new List<LPDSendMessageTelegram>();

	public static void SetOwnerProfile(UserProfile p)
	{
		OwnerProfile = p;
		loadedDay = DateTime.UtcNow.Date;
	}

	public static bool isJumpToTitle()
	{
		// True only once a profile has been set and the UTC date has changed since then; with no
		// profile it is false.
		return OwnerProfile != null && loadedDay != DateTime.UtcNow.Date;
	}

	public static void SetVisibilty(bool visible)
	{
		if (instance != null) {
			instance.gameObject.SetActive(visible);
		}
	}

	public void AttachParameter(LPDSendMessageTelegram args)
	{
		badges.Add(args);
	}

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		if (OwnerProfile == null) { return; }
		nickname.text = OwnerProfile.nickname;
		level.text = OwnerProfile.level.ToString();
		money.text = OwnerProfile.money.ToString();
		stone.text = OwnerProfile.totalPaidPoint.ToString();
		foreach (var b in badges) {
			var f = typeof(UserProfile).GetField(b.Parameter);
			// An unknown field name hides the badge; a value that Convert.ToInt32 cannot handle
			// throws.
			b.gameObject.SetActive(f != null && Convert.ToInt32(f.GetValue(OwnerProfile)) > 0);
		}
	}
}
