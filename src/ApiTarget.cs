/// <summary>
/// Server API calls, numbered in order from zero with no gaps through 107.
/// </summary>
public class ApiTarget
{
	/// <summary>
	/// The values can serve as indexes or keys, so a new call goes at the end; inserting one in the
	/// middle would shift every later number.
	/// </summary>
	public enum Name
	{
		// 　No.1　ゲーム情報
		Login  = 0,   // ログイン＋ゲームデータ取得
		/// <summary>
		/// The section comments follow the server's document numbering, which does not match the
		/// enum order.
		/// </summary>
		CreateAccount = 1,   // ユーザー登録＋ログイン
		FixCreateAccount = 2,   // ユーザー登録＋ログイン(ゲストログイン用)
		GetGameInfo = 3,   // ログイン時必須情報取得処理
		NotifyStatusAll = 4,   // ステータス通知
		GetUserData = 5,   // ユーザー情報取得
		
		// 　No.2　プレゼント・フレンド情報
		GetPresent = 6,   // プレゼント受取
		GetPresentBoxData = 7,   // プレゼント情報取得
		GetFriendRequestData = 8,   // フレンド申請者情報取得
		GetNewsInfoData = 9,   // おしらせ情報取得処理
		
		// 　No.3　ガチャ情報
		GetPartList    = 10, // ガチャ　リスト取得API
		
		// 　No.4　クエスト情報
		GetQuestList = 11,   // クエストリスト取得
		GetMapList = 12,   // マップリスト取得
		GetLastQuestInfo = 13,   // クエスト途中経過情報取得
		GetHelperList = 14,   // 救援リスト取得(クエスト前のリスト)
		
		// 　No.5　図鑑情報
		GetLibraryData = 15,   // 図鑑情報取得
		
		// 　No.6　フレンド関連
		SearchUserFromUid = 16,   // ユーザー検索処理
		RequestFriend = 17,   // フレンド申請処理
		ReplyRequestFriend = 18,   // フレンド申請受取処理
		FriendRelease = 19,   // フレンド解除処理
		SetFavorite = 20,   // フレンド状態更新
		GetFriendList = 21,   // フレンドリスト取得
		GetInviteTopData = 22,   // フレンド招待トップ情報取得処理
		InviteUser = 23,   // フレンド招待処理
		
		// 　No.7　ガチャ情報
		GachaMain = 24,   // ガチャ実行API
		GetGachaList = 25,   // ガチャ　リスト取得API
		GetGachaPrizeList = 26,   // ガチャレア排出結果一覧取得API
		GetLibraryId = 27,   // 図鑑　リスト取得API
		
		// 　No.8　バナー情報
		GetBannerInfoData = 28,   // バナー情報取得
		
		// 　No.9　クエスト
		StartQuest = 29,   // クエスト開始
		EndQuest = 30,   // クエスト終了
		GetQuestData = 31,   // クエストデータ取得
		
		// 　No.10　アイテム				//
		GetItemUserData = 32,   // アイテム情報取得処理
		
		// 　No.11　ユーザー情報処理		//
		ChangeNickName = 33,   // ニックネーム変更			//
		RecoveryEnergy = 34,   // スタミナ回復
		ExtendInventory = 35,   //ゲーム内通貨時インベントリ拡張
		
		ExtendFriendBox = 36,   //ゲーム内通貨時フレンド枠拡張
		
		// 　No.12　外部課金				//
		PaymentApple = 37,   // 外部課金　APPLE処理
		PaymentGoogle = 38,   // 外部課金　GOOGLE処理
		
		//	No.13	決済履歴				//
		GetPaymentProductList = 39,   // 決済処理　プロダクト取得処理
		GetPaymentHistoryList = 40,   // 決済履歴取得処理
		
		//　No.14　通常ログインボーナス
		GetLoginBonus = 41,   //通常ログインボーナス
		
		//　No.15　ショップ
		GetShopProductList = 42,   //ショップ陳列リスト取得
		BuyShopItem = 43,   //ショップ購入処理
		
		//	No.16	引継ぎ					//
		StartTakeover = 44,   // 引継ぎ開始処理
		EndTakeover = 45,   // 引継ぎ完了処理
		
		//	No.17	ミッション
		GetMissionInfo = 46,   // ミッション情報取得処理
		SetMissionData = 47,   // ミッション受注中リスト更新
		GetMissionPrize = 48,   // ミッション報酬取得
		GetMissionDetailInfo = 49,   //ミッション詳細情報取得
		
		//	No.18	ソーシャル連携
		SocialLinkage = 50,   //ソーシャル連携
		
		//	No.19	ゲーム設定
		GameSetting = 51,   //ゲーム設定
		
		//  No.20   シリアル///
		SerialCode = 52,    //シリアルコード
		
		//  No.21   開発用///
		ClientLogNotification = 53,   //クライアントログ通知
		
		//  No.22   エンドポイント取得用
		GetApiEndpoint = 54,   //エンドポイント取得
		
		//  No.23   タイムスタンプ取得用
		GetServerTime = 55,   //サーバ時間取得
		
		//  No.24   合成 ///
		CombineInventory = 56,   //合成実行
		EvolveInventory = 57,   //進化実行
		GetCombineCampaign = 58,   //合成キャンペーンデータ取得
		
		//	No.65	デッキ編成				//
		GetDeckData = 59,   //デッキ編成＿デッキリスト単体取得処理
		/// <summary>
		/// Each deck call has a raid variant right after it, so a normal call and its raid form
		/// differ by one.
		/// </summary>
		GetRaidDeckData = 60,   //(レイド戦用)
		GetDeckDataAll = 61,   //デッキ編成＿デッキリスト全件取得処理
		GetRaidDeckDataAll = 62,   //(レイド戦用)
		SetDeckData = 63,   //デッキ編成＿デッキ編成内容設定処理
		SetRaidDeckData = 64,   //(レイド戦用)
		SetMainDeck = 65,   //デッキ編成＿主催デッキ設定処理
		SetRaidMainDeck = 66,   //(レイド戦用)
		
		//	No.66	保有モンスターリスト
		SellInventory = 67,   //ガチャ以外で獲得したモンスターの売却
		ExchangeInventory = 68,   //メダル交換によるモンスター獲得
		SetLockInventory = 69,   //インベントリのロック設定
		UpdateInventoryNewFlag = 70,   //インベントリのNewフラグを解除
		
		//	27 署名付きURLの取得
		GetResourceDownloadSignedUrl = 71,
		
		//	32 メダル交換リストの取得
		GetMedalExchangeInfo = 72,
		/// <summary>
		/// MedalExchange performs the exchange; GetMedalExchangeInfo above it only fetches the
		/// list.
		/// </summary>
		MedalExchange = 73,
		
		//   2.13 ログイン共通処理2
		Login2 = 74,
		
		//   4.22 ユーザー登録共通処理2
		CreateAccount2 = 75,
		
		//   5.23 ゲストログイン共通処理2
		FixCreateAccount2 = 76,
		
		//   29.29 引き継ぎコード生成2
		EndTakeover2 = 77,
		
		//   10.9 インベントリのユーザデータ更新
		SetInventoryUserData = 78,
		
		//   31. コンティニュー処理直前リクエストAPI
		ContinueQuest = 79,
		
		//   7.5 インベントリ取得処理.modify
		GetInventoryList = 80,
		
		//   7.6 進化ツリー取得処理
		GetEvolutionInfo = 81,
		
		//   2 ゲーム初期化処理
		InitGame = 82,
		
		//  14 マッチング開始処理"
		StartMatching = 83,
		
		//  10 マッチング募集中リスト取得"
		GetMatchingList = 84,
		
		//  11 マッチング参加処理"
		JoinMatching = 85,
		
		//  15 マッチング募集中止処理"
		CancelMatching = 86,
		
		//  16 マッチング終了処理"
		EndMatching = 87,
		
		//  20 マルチ_クエスト開始処理"
		MatchStartQuest = 88,
		
		//  6.14 覚醒処理"
		AwakeInventory = 89,
		
		//  16.32 クエスト処理(ゲーム開発用処理)"
		ExecQuest = 90,
		
		//  17 シリアルコード取得処理"
		GetSerialCodeList = 91,
		
		//  97 レイド戦開始処理
		StartRaidBattle = 92,
		
		//  98 レイド戦処理
		ExecRaidBattle = 93,
		
		//  99 レイド戦終了処理
		EndRaidBattle = 94,
		
		//  103 レイド戦継続処理
		ContinueRaidBattle = 95,
		
		//  104 レイド救援申請APIリクエスト
		RequestRaidBattleHelp = 96,
		
		//  92 レイド戦メイン情報取得処理
		GetRaidBattleMainInfo = 97,
		
		//  98 レイド戦報酬受賞者一覧取得
		GetRaidBattleRanking = 98,
		
		//  96 ボス情報挑戦者一覧取得
		GetRaidBattleList = 99,
		
		//  107 レイド戦リザルト情報取得処理
		GetRaidBattleResult = 100,
		
		//  105 レイドメンバー情報取得処理
		GetRaidBattleMember = 101,
		
		//  109 レイド戦報酬取得処理
		GetRaidBattleReward = 102,
		
		//  94 レイド戦表示データ取得
		GetRaidBattleData = 103,
		
		//  105 スタミナ回復処理
		RecoveryRaidEnergy = 104,
		
		//  96 レイド戦バナー情報取得APIリクエスト
		GetRaidBattleBanner = 105,
		
		//  108 レイド救援確認処理
		CheckRaidDiscovery = 106,
		
		//  23 クエストプレイデータ取得処理
		GetQuestPlayData = 107,
		
	}
}
