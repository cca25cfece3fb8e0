/// <summary>
/// Holds the nested DataStatus enum, which names each numeric status code: success is 0, and errors
/// are grouped by feature under the range prefix in each group comment, such as 121XXX for user
/// registration or 330XXX for raid battles. Every member has an explicit value, so only the numbers
/// carry meaning. Moving a member within the list changes nothing, while editing a value changes
/// which integer maps to that name. Casting an integer to DataStatus never fails, and a code not
/// listed here becomes an unnamed value that Enum.IsDefined reports as false.
/// </summary>
public class ApiDataStatus
{
	// No.1　ステータスコード
	public enum DataStatus
	{
		// --- 　通常　--- //
		success = 0,
		
		/// <summary>
		/// Stands alone in a 111XXX range between success and the registration codes.
		/// </summary>
		webview_not_found = 111001,
		
		//---　年齢制限　------　//
		need_regist_age_limit = 121000,
		
		//--- ユーザー登録エラー 121XXX ------////---- ユーザー登録エラー
		nickname_is_empty = 121001,
		same_nickname = 121002,
		user_data_not_found = 121003,
		nickname_is_too_long = 121004,
		negative_nickname = 121005,
		negative_word = 121006,
		
		//---　プレゼント 140XXX　------	//
		present_error = 140000,
		present_empty = 140001,
		present_received = 140002,
		present_no_present = 140003,
		present_no_receive_by_max_inventory = 140004,
		/// <summary>
		/// These two use 149XXX although they sit in the 140XXX present group, so a check for
		/// 140000 to 140999 would not match them.
		/// </summary>
		present_falied_to_select_userdata = 149005,
		present_falied_to_update_userdata = 149006,
		
		//---　フレンド申請　150XXX	//
		friend_my_data_max = 150001,
		friend_data_max = 150002,
		friend_already_frined = 150003,
		friend_already_request = 150004,
		friend_no_friend_request = 150006,
		friend_no_friend = 150007,
		friend_invalid_invite = 150011,
		friend_no_data = 150012,
		/// <summary>
		/// Friend-box extension codes move to 151XXX, and friend_invalid_uid below uses 159989,
		/// near the top of the 15XXXX block.
		/// </summary>
		friend_extebd_need_cost = 151000,
		friend_extebd_paid_extend_max = 151001,
		friend_invalid_uid = 159989,
		
		//---　クエスト 160XXX	//
		quest_error = 160000,
		quest_on_quest = 160001,
		quest_no_quest = 160002,
		quest_locked = 160003,
		quest_need_stamina = 160004,
		quest_over_item_count = 160005,
		quest_illegal_quest = 160006,
		quest_need_paidpoint = 160007,
		quest_event_schedule_error = 160008,
		quest_quest_id_mismatch = 160009,
		quest_illegal_instance = 160010,
		quest_data_invalid = 160011,
		quest_not_last_play_data = 160012,
		quest_helper_not_found = 160013,
		continue_point_short = 160014,
		continue_already_continue = 160015,
		quest_already_execute = 160016,
		/// <summary>
		/// Like 149005 and 159989, this code sits near the end of its block rather than continuing
		/// the 1600XX run.
		/// </summary>
		quest_data_not_found = 169995,
		
		//---　お知らせ 170XXX　------	//
		news_no_news_info = 170001,

		//---　図鑑　180XXX	---//
		library_error = 180000,
		library_no_library_data = 180001,

		//---　バナー　190XXX　------	//
		banner_no_banner_info = 190001,
		
		//--- インベントリ 202XXX ------////---- インベントリ
		inventory_extebd_need_cost = 202000,
		inventory_extebd_paid_extend_max = 202001,
		
		//--- ガチャ 211XXX ------////	ガチャ
		gacha_space_short = 211001,
		gacha_cost_short = 211002,
		gacha_invalid_term = 211003,
		/// <summary>
		/// These three bonus codes use 290XXX even though they are listed with the gacha codes,
		/// because the value decides the group, not the position.
		/// </summary>
		already_get_bonus = 290001,
		none_bonus = 290002,
		all_get_event_bonus = 290003,
		
		//---　ユーザアイテム 220XXX　-------	//
		item_no_item_box_data = 220001,

		//--- 決済履歴取得処理 233XXX ------////
		payment_history_not_found = 233001,

		//--- 決済処理（共通でエラーコードは使用不可） 5X000 ------////
		payment_failed = 50000,
		/// <summary>
		/// Payment codes are five digits, from 50000 to 50011, set apart from the six-digit feature
		/// ranges as the group heading requires.
		/// </summary>
		payment_access_faied = 50001,
		payment_invalid_response = 50002,
		unknown_product_id = 50003,
		payment_processed = 50004,
		invalid_bundle_id = 50005,
		payment_error = 50006,
		payment_not_found_product = 50007,
    payment_not_supported = 50008,
    payment_invalid_status = 50009,
    payment_apple_errors = 50010,
    payment_invalid_bundle_id = 50011,

		//--- シリアルコード 250XXX ------////
		serial_code_miss_lock = 250001,
		serial_code_expiration = 250002,
		serial_code_not_found = 250003,
		serial_code_userd = 250004,
		serial_code_max_limit = 250005,
		
		//--- ソーシャル連携　260XXX	//
		social_master_not_found = 260001,
		social_rcv_out_ob_range = 260002,
		social_rcv_limit = 260003,
		social_provision_following = 260004,
		
		//--- ショップ　271XXX 
		shop_item_limit = 271001,
		shop_inventory_limit = 271002,
		shop_cost_short = 271011,
		shop_buy_limit = 271012,
		
		/// <summary>
		/// Stamina-recovery purchases use 272XXX, one step above the 271XXX shop codes.
		/// </summary>
		shop_need_recovery_point = 272001,
		shop_already_stamina_max = 272002,
		
		//---　ミッション　280XXX　------	//
		no_mission_info = 280001,
		no_mission_detail_info = 280002,
		already_get_mission_prize = 280003,
		no_mission_prize_info = 280004,
		
		//--- マルチ	300XXX //
		matching_error = 300000,
		/// <summary>
		/// Matching follows the same pattern as quest and takeover: a general error at the round
		/// value 300000, then specific codes counting up from 300001.
		/// </summary>
		matching_room_create_error = 300001,
		matching_no_room_list = 300002,
		matching_room_join_eeror = 300003,
		matching_no_room = 300004,
		matching_realtime_not_running = 300005,
		matching_default_sever_version_error = 300006,
		
		//--- 引き継ぎ	310XXX	//
		takeover_error = 310000,
		takeover_miss_lock_count = 310001,
		takeover_data_not_found = 310002,
		takeover_same_gameuser_id = 310003,
		takeover_expiration_date = 310004,
		
		//--- 覚醒 320XXX	//
		need_awake_point = 320000,
		already_awake_level_max = 320001,

		//--- レイド戦 330XXX //
		raid_event_invalid_term = 330000,			//期間外
		/// <summary>
		/// Raid codes run in order from 330000 to 330017, each with its meaning beside it, and
		/// raid_invalid breaks the run at 339999.
		/// </summary>
		raid_event_not_found = 330001,				//レイドバトルが見つからない
		raid_not_found_boss_instance = 330002,		//ボスが見つからない
		raid_already_request_help = 330003,			//救援申請済み
		raid_history_not_found = 330004,			//参戦履歴が見つからない
		raid_already_reward_receive = 330005,		//報酬受取済み
		raid_not_reward_receive = 330006,			//報酬受取条件を満たしていない
		raid_battle_already_finish = 330007,		//既に終了しているレイドバトル
		raid_battle_already_escape = 330008,		//戦意喪失
		raid_battle_status_invalid = 330009,		//不正なステータス
		raid_battle_not_entry = 330010,				//参戦していないバトル
		raid_battle_already_start = 330011,			//既にレイド戦を開始している
		raid_not_found_quest_info = 330012,			//クエスト情報が見つからない
		raid_need_stamina = 330013,					//スタミナ不足
		raid_over_item_count = 330014,				//インベントリオーバー
		raid_not_found_friend_data = 330015,		//救援者が見つからない
		raid_invalid_exec_battle = 330016,			//ターン解決失敗
		raid_already_exec_battle = 330017,			//すでにターン解決している
		raid_invalid = 339999,						//不正なレイド戦
	}
}
