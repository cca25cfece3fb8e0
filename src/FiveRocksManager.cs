/*
 * Reports gameplay analytics to FiveRocks through static helpers. Each event names its category by
 * looking up a Japanese label in CategList. All currency events, whether gained, used or held, go
 * through SendPoint, which picks the TrackEvent overload by whether a subtype is present.
 * SendBaseUserData sets the user id and level, reports the held amount of four currencies, and
 * sends the login-count cohort. It clears the cohort flags first, so each call can send the cohort
 * again. Between resets, SendCustomCohort sends each cohort slot at most once, tracked in a static
 * bool array.
 */
using UnityEngine;
using System.Collections.Generic;
using FiveRocksUnity;

public class FiveRocksManager : MonoBehaviour{
	
	/// カテゴリ
	public enum eCateg {
		QUEST,
		MONSTER,
		SHOP,
		GACHA,
		FRIEND,
		MISSION,
		COMMUNITY,
		MENU,
		GEM,
		MONEY,
		AWAKEP,
		FRIENDP,
	};

	/// カテゴリのbase
	static Dictionary<eCateg, string> CategList = new Dictionary<eCateg, string>() {
		{ eCateg.QUEST		, "クエスト" },
		{ eCateg.MONSTER	, "編成" },
		{ eCateg.SHOP		, "ショップ" },
		{ eCateg.GACHA		, "ガチャ" },
		{ eCateg.FRIEND		, "フレンド" },
		{ eCateg.MISSION	, "ミッション" },
		{ eCateg.COMMUNITY	, "コミュニティ" },
		{ eCateg.MENU		, "メニュー" },
		{ eCateg.GEM		, "ゲキトツ玉" },
		{ eCateg.MONEY		, "お金" },
		{ eCateg.AWAKEP		, "覚醒ポイント" },
		{ eCateg.FRIENDP	, "友情ポイント" },
	};
	
	
	/// クエスト
	public enum eQuestType {
		CLEAR,
		LOOSE,
		RETIRE,
		CONTINUE,		//!< コンティニュー
	};

	
	/// ゲキトツ玉の取得先
	public enum eGemGetType {
		PRESENT,	//!< プレゼント
		BUY,		//!< 購入
	};
	
	/// ゲキトツ玉の使用先
	public enum eGemUseType {
		CONTINUE,	//!< コンティニュー
		GACHA,		//!< ガチャ
		RECOVERY_ENERGY,	//!< 回復
		EXTEND_BOX,	//!< 装備箱
		EXTEND_FRIEND,	//!< フレンド
	};
	
	/// お金の取得先
	public enum eMoneyGetType {
		PRESENT,	//!< プレゼント
		SELL,		//!< 売る
		QUEST,		//!< クエスト
	};
	
	/// お金の使用先
	public enum eMoneyUseType {
		STRENGTH,	//!< 強化
		EVOLUTION,	//!< 進化
	};
	
	/// 覚醒ポイントの取得先
	public enum eAwakePGetType {
		PRESENT,	//!< プレゼント
		QUEST,		//!< クエスト
	};
	
	/// 覚醒ポイントの使用先
	public enum eAwakePUseType {
		AWAKE,	//!< 強化
	};
	
	/// 友情ポイントの取得先
	public enum eFriendPGetType {
		PRESENT,	//!< プレゼント
		QUEST,		//!< クエスト
	};
	
	/// 友情ポイントの使用先
	public enum eFriendPUseType {
		GACHA,	//!< ガチャ
	};
	
	/// ポイント
	public enum ePointType {
		GET,		//!< 獲得
		USED,		//!< 使用
		HAVE,		//!< 所持
	};

	
	// カスタムコホート
	public enum eCustomCohort {
		TOTAL_LOGIN_COUNT,		//!< 累計ログイン日数
		OVER_RARE_5_COUNT,		//!< 星5以上の所持数
		OVER_RARE_6_COUNT,		//!< 星6以上の所持数
		CUSTOM_4,
		CUSTOM_5,
		/// <summary>
		/// MAX is not a cohort; its value equals the number of slots before it (5) and sizes the
		/// flag array and the reset loop.
		/// </summary>
		MAX,
	}
	
	/// <summary>
	/// One flag per cohort slot, indexed by the enum value; for example OVER_RARE_5_COUNT uses
	/// index 1. The flags start false and persist for the life of the process.
	/// </summary>
	private static bool[] mCustomCohortSend = new bool[(int)eCustomCohort.MAX];
	
	
	/// <summary>
	/// Clearing every flag lets SendCustomCohort send each slot again; SendBaseUserData is the only
	/// caller.
	/// </summary>
	private static void ResetCustomCohortSend() {
		for (int i = 0; i < (int)eCustomCohort.MAX; i++) {
			mCustomCohortSend[i] = false;
		}
	}
	private static bool IsSendCustomCohort(eCustomCohort type) {
		
		return mCustomCohortSend[(int)type];
	}
	private static void SetSendCustomCohort(eCustomCohort type, bool sent = true) {
		mCustomCohortSend[(int)type] = sent;
	}
	
	/// 課金の送信
	public static void SendPaymentData(string productid, string code, double price) {
		FiveRocks.TrackPurchase(productid, code, price);
	}
	
	/// ユーザーの基本データ送信
	public static void SendBaseUserData() {
		UserProfile profile = ParameterUserProfile.OwnerProfile;
		// With no owner profile the method returns before resetting the flags, so nothing is sent
		// and earlier cohort state is kept.
		if (profile == null)
		{
			return;
		}

		// The reset must come before the SendCustomCohort call at the end, or the login count
		// would be skipped on every call after the first.
		ResetCustomCohortSend();
		
		// ユーザーID
		FiveRocks.SetUserId(profile.gameuserId);
		// ユーザーレベル
		FiveRocks.SetUserLevel(profile.level);

		//! ゲキトツ玉の所持数
		SendGemHave(profile.totalPaidPoint);

		//! お金の所持数
		SendMoneyHave(profile.money);

		//! 覚醒ポイントの所持数
		SendAwakePHave(profile.awakePoint);

		//! 友情ポイントの所持数
		SendFriendPHave(profile.friendPoint);


		// 累計ログイン日数
		SendCustomCohort(eCustomCohort.TOTAL_LOGIN_COUNT, profile.totalLoginDate.ToString());
	}
	
	/// アプリバージョンの送信（ゲーム内バージョンです）
	public static void SendVersionData(string version) {
		FiveRocks.SetAppDataVersion(version);
	}
	/// フレンド数の送信
	public static void SendFrinedData(int num) {
		FiveRocks.SetUserFriendCount(num);
	}
	
	// ---------------------------------------------------------------
	/// クエストの終了（クリア）
	public static void SendQuestClear(QuestCheckTelegram telegram)
	{
		SendQuest(eQuestType.CLEAR, telegram);
	}
	
	/// クエストの終了（失敗）
	public static void SendQuestLoose(QuestCheckTelegram telegram)
	{
		SendQuest(eQuestType.LOOSE, telegram);
	}
	
	/// クエストの終了（リタイア）
	public static void SendQuestRetire(QuestCheckTelegram telegram)
	{
		SendQuest(eQuestType.RETIRE, telegram);
	}
	
	/// クエストのコンティニュー
	public static void SendQuestContinue(QuestCheckTelegram telegram)
	{
		SendQuest(eQuestType.CONTINUE, telegram);
	}
	
	/// クエスト送信（汎用）
	public static void SendQuest(eQuestType type, QuestCheckTelegram telegram)
	{
		string questid = GetQuestId(telegram);
		// Quest events always carry a value of 0. The outcome is sent as the enum name, for
		// example "RETIRE", and the formatted quest id goes alongside it.
		FiveRocks.TrackEvent(CategList[eCateg.QUEST], "バトル", questid, type.ToString(), 0);
		Debug.Log("============================= SendQuest : {0}, {1}, {2}, {3}",
		          CategList[eCateg.QUEST], "バトル", questid, type.ToString());
	}
	
	/// クエストIDの作成
	public static string GetQuestId(QuestCheckTelegram telegram)
	{
		// Zero-pads the parts to widths 2, 4 and 2. For example, map 3, part 12 and quest 5 give
		// "03001205". Values wider than their field are not cut, so the id simply gets longer.
		return string.Format("{0:00}{1:0000}{2:00}", telegram.mapid, telegram.partid, telegram.questid);
	}
	
	// ---------------------------------------------------------------
	//! ゲキトツ玉の報酬（取得）
	public static void SendGemGet(eGemGetType type, int num)
	{
		// type.ToString() sends the enum name, such as "BUY", as the first subtype; with no second
		// subtype, subType2 stays null.
		SendPoint(eCateg.GEM, ePointType.GET, num, type.ToString());
	}
	
	//! ゲキトツ玉の使用
	public static void SendGemUsed(eGemUseType type, int num = 1, string subType = null)
	{
		// num defaults to 1, so each call counts as one unit used unless the caller says
		// otherwise.
		SendPoint(eCateg.GEM, ePointType.USED, num, type.ToString(), subType);
	}
	
	//! ゲキトツ玉の所持数
	public static void SendGemHave(int num)
	{
		// Held-amount events pass no subtype, so SendPoint takes the shorter TrackEvent overload
		// for them.
		SendPoint(eCateg.GEM, ePointType.HAVE, num);
	}
	
	//! お金の報酬（取得）
	public static void SendMoneyGet(eMoneyGetType type, int num, string subType = null)
	{
		SendPoint(eCateg.MONEY, ePointType.GET, num, type.ToString(), subType);
	}
	
	//! お金の使用
	public static void SendMoneyUsed(eMoneyUseType type, int num)
	{
		SendPoint(eCateg.MONEY, ePointType.USED, num, type.ToString());
	}
	
	//! お金の所持数
	public static void SendMoneyHave(int num)
	{
		SendPoint(eCateg.MONEY, ePointType.HAVE, num);
	}
	
	//! 覚醒ポイントの報酬（取得）
	public static void SendAwakePGet(eAwakePGetType type, int num, string subType = null)
	{
		SendPoint(eCateg.AWAKEP, ePointType.GET, num, type.ToString(), subType );
	}
	
	//! 覚醒ポイントの使用
	public static void SendAwakePUsed( eAwakePUseType type, int num)
	{
		SendPoint(eCateg.AWAKEP, ePointType.USED, num, type.ToString());
	}
	
	//! 覚醒ポイントの所持数
	public static void SendAwakePHave(int num)
	{
		SendPoint(eCateg.AWAKEP, ePointType.HAVE, num);
	}
	
	//! 友情ポイントの報酬（取得）
	public static void SendFriendPGet(eFriendPGetType type, int num, string subType = null)
	{
		SendPoint(eCateg.FRIENDP, ePointType.GET, num, type.ToString(), subType);
	}
	
	//! 友情ポイントの使用
	public static void SendFriendPUsed(eFriendPUseType type, int num, string subType = null)
	{
		SendPoint(eCateg.FRIENDP, ePointType.USED, num, type.ToString(), subType);
	}
	
	//! 友情ポイントの所持数
	public static void SendFriendPHave(int num)
	{
		SendPoint(eCateg.FRIENDP, ePointType.HAVE, num);
	}
	
	public static void SendPoint(eCateg categ, ePointType type, int num, string subType = null, string subType2 = null)
	{
		// A null or empty subType selects the three-argument overload, and subType2 is then
		// dropped even if set. For example, SendGemUsed(GACHA) passes "GACHA" and null, which
		// takes the five-argument branch.
		if( string.IsNullOrEmpty(subType) )
		{
			// サブカテゴリ１なし
			FiveRocks.TrackEvent(CategList[categ], type.ToString(), num);
			Debug.Log("====================================== SendPoint {0}, {1}, {2}", CategList[categ], type.ToString(), num);
		}
		else
		{
			// サブカテゴリ１ある
			FiveRocks.TrackEvent(CategList[categ], type.ToString(), subType, subType2, num);
			Debug.Log("====================================== SendPoint {0}, {1}, {2}, {3}, {4}", 
			          CategList[categ], type.ToString(), subType, subType2, num);
		}
	}
	
	//!< 新規アプリの送信
	public static void SendNewAppIdEvent()
	{
		FiveRocks.TrackEvent("newAppId", "newAppId", 1);
	}
	
	/// カスタムコホート
	public static void SendCustomCohort(eCustomCohort type, string val) {

		// すでに送信している場合はしない
		if (IsSendCustomCohort(type)) {
			return;
		}
		
		// The slot number sent is the enum's integer value, so reordering eCustomCohort changes
		// which analytics slot each value lands in.
		FiveRocks.SetUserCohortVariable((int)type, val);
		// The flag is set only after the value is handed to FiveRocks, so later calls for this
		// slot are ignored until ResetCustomCohortSend runs.
		SetSendCustomCohort(type, true);
		Debug.Log("====================================== SendCustomCohort {0}, {1}", type, val);
	}
};
