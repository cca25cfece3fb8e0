/// <summary>
/// Holds the game's on-screen text and debug-log text as string constants, grouped by a name prefix
/// for the screen or class they belong to. Many values are composite format strings, and their {n}
/// placeholders must match the arguments callers supply. Others are DateTime custom format
/// patterns. Because the values are const, they are copied into calling code at compile time, so an
/// edit takes effect only where that code is recompiled. Several constants share identical text,
/// and each is a separate value, so editing one leaves its twins unchanged.
/// </summary>
public class TextConst
{
    /// <summary>
    /// Answer labels for a yes/no dialog; DIALOGCONTROLLER_1_2 and DIALOGCONTROLLER_2_2 further
    /// down hold a separate confirm/cancel pair.
    /// </summary>
    public const string DIALOGCONTROLLER_YES = "是";
    public const string DIALOGCONTROLLER_NO = "否";

    /// <summary>
    /// Holds four comma-separated parts: a leading info tag, the question, and two answer labels. A
    /// comma added to the question text would change that count.
    /// </summary>
    public const string APEVENT_BOOTFRAME_NEW_ACCOUNT = "info,[debug]要強制略過作成新帳戶的教學嗎？,是,不是";
    /// <summary>
    /// The \n splits the message into two lines, and the full-width space after the 1,1,1 example
    /// is part of the value.
    /// </summary>
    public const string APEVENT_BOOTFRAME_INPUT_FORMAT_INCORRECT = "輸入規格不正確。\n1,1,1　的形式必需要三個數值";

    /// <summary>
    /// In this DateTime custom format, yyyy is the four-digit year, M and d have no leading zero,
    /// and HH, mm and ss are two-digit 24-hour fields. The CJK characters are not format specifiers
    /// and are copied literally, so a time of 9:05:03 renders as 09時05分03秒.
    /// </summary>
    public const string APEVENT_INQUIRY_TIME = "yyyy年M月d日HH時mm分ss秒";
    public const string APEVENT_LOBBY_COOPMATCHING_PART_NAME = "PART名 ?????";
    public const string APEVENT_LOBBY_COOPMATCHING_QUEST_NAME = "關卡名 ??????";
    public const string APEVENT_LOBBY_COOPMENU_ERROR = "錯誤";

    public const string APEVENT_LOBBY_DUNGEONCOOP_GUEST = "GUEST";
    public const string APEVENT_LOBBY_DUNGEONCOOP_FRIEND = "好友";
    public const string APEVENT_LOBBY_DUNGEONMENU_ERROR = "錯誤";
    /// <summary>
    /// {0} takes the chapter number, so 3 gives 第3章.
    /// </summary>
    public const string APEVENT_QUESTCATEGLIST_AREA = "第{0}章";
    /// <summary>
    /// Month and day are unpadded, while hour and minute are padded to two digits, so 9:05 shows as
    /// 09:05; APEVENT_LOBBY_OTHERIDRESULT_TIME holds the same pattern.
    /// </summary>
    public const string APEVENT_LOBBY_OTHERIDISSUED_TIME = "M月d日HH:mm";
    public const string APEVENT_LOBBY_OTHERIDRESULT_TIME = "M月d日HH:mm";
    /// <summary>
    /// Same pattern as APEVENT_INQUIRY_TIME, kept as a separate value.
    /// </summary>
    public const string APEVENT_LOBBY_OTHERINQUIRY_TIME = "yyyy年M月d日HH時mm分ss秒";
    public const string APEVENT_LOBBY_OTHERNAMEMODIFY_NAME_POSTFIX = "學園";
    public const string APEVENT_LOGINEVENTBONUS_NEXT_MESSAGE = "是甚麼顏色的手機貼啊！！";
    public const string APEVENT_LOBBY_OTHERAVDSELECT_STORY = "主線任務";
    public const string APEVENT_LOBBY_OTHERAVDSELECT_EVENT = "活動";

    public const string CHARACTERCORE_ERROR = "錯誤: ";
    public const string CHARACTERCORE_ANIMATE_ERROR = "動畫號碼錯誤: ";

    public const string SCORECONTROL_FINAL_BATTLE = "最終決戰";
    /// <summary>
    /// {0} takes the turn number, so 5 gives 第5回合.
    /// </summary>
    public const string SCORECONTROL_TURN = "第{0}回合";

    /// <summary>
    /// The bracketed hex prefix and the \n are part of the value, and {0} fills the second line, so
    /// 120 gives the label, a line break, then 120.
    /// </summary>
    public const string STATUSCONTROLLER_ATK_UP = "[FF0000]攻撃力UP\n{0}";
    public const string STATUSCONTROLLER_RECOVERY = "[00FFC6]回復\n{0}";
    /// <summary>
    /// {0:F1} always shows exactly one decimal place: 2 becomes 2.0 and 1.5 stays 1.5.
    /// </summary>
    public const string STATUSCONTROLLER_SPD_UP = "[FFFF00]加速\n{0:F1}";

    /// <summary>
    /// The current value goes in {0} and the total in {1}, so 3 and 10 give 回合3/10.
    /// </summary>
    public const string BATTLEMAENUDIALOGCONTROLLER_TURN = "回合{0}/{1}";

    public const string BREAKSHOTDIALOGCONTROLLER_MESSAGE = "要使用爆裂衝擊嗎？";

    public const string DECIDENAMEDIALOGCONTROLLER_NAME = "激鬥";

    /// <summary>
    /// There is one relative-age constant per unit, and the count goes in {0}, so 2 with this one
    /// gives 2日前. FRIENDITEMBASE_* and FRIENDSERACHRESULT_* repeat these texts as separate
    /// constants.
    /// </summary>
    public const string FRIENDREQUESTDIALOGCONTROLLER_DAY = "{0}日前";
    public const string FRIENDREQUESTDIALOGCONTROLLER_HOUR = "{0}時間前";
    public const string FRIENDREQUESTDIALOGCONTROLLER_MIN = "{0}分前";
    public const string FRIENDREQUESTDIALOGCONTROLLER_SEC = "{0}秒前";
    /// <summary>
    /// {0} is appended after the plus sign, so 4 gives 限突+4; MOSTERSTRENGTHENINGLIST_REBIRTH holds
    /// the same text.
    /// </summary>
    public const string FRIENDREQUESTDIALOGCONTROLLER_REBIRTH = "限突+{0}";
    public const string FRIENDREQUESTDIALOGCONTROLLER_AWAKE = "覺醒Lv.{0}";

    public const string LEVELUPDIALOGCONTROLLER_RECOVERY = "行動力已經回復";

    public const string LPDOTHERADVSUBLIST_BATTLE_START = "激突的開始";
    public const string LPDOTHERADVSUBLIST_FIRST_WIN = "初次勝利! ";

    public const string LPDOTHERADVSUBLIST_EPILOGUE = "終局";

    public const string LOADJSONS_OWNERPROFILE_NO_NOTICE = "沒有通知信息";
    public const string LOADJSONS_OWNERPROFILE_NULL_NAME = "名稱未設定";
    public const string LOADJSONS_QUESTCATEGLIST_VIEW_EVENT = "活動一覧";
    public const string LOADJSONS_QUESTCATEGLIST_QUEST_OPEN = "關卡開放";
    public const string LOADJSONS_QUESTCATEGLIST_EVENT_OPENING = "活動開放中";
    public const string LOADJSONS_QUESTCATEGLIST_OPEN_QUEST = "開放關卡";
    public const string LOADJSONS_QUESTCATEGLIST_NONMAL_QUEST = "一般關卡";

    public const string LLSTATE_VSEQUENCE_INCORRECT_TRANSITION = "state 指定遷移的地點不正確";

    /// <summary>
    /// {0} is inserted between the two fixed words, and the spaces on both sides are kept.
    /// </summary>
    public const string PARAMETERUSERPROFILE_TIME_REMAIN = "剩餘 {0} 全部回復";

    public const string PAYMENTCONTROLL_CLOSE = "關閉";
    public const string PAYMENTCONTROLL_OK = "確認";
    /// <summary>
    /// Two-line message: the localized text, a \n, then the English phrase invalid product.
    /// </summary>
    public const string PAYMENTCONTROLL_PRODUCT_ERROR = "商品信息不正確。\ninvalid product";

    public const string TWITTERCOUNTER_WORD = "文字";

    public const string FILTERDIALOGCONTROLL_REFINE = "篩選";

    public const string SORTDIALOGCONTROLL_SORT = "排序";

    public const string CHECKSTARTMENU_GUEST = "GUEST";
    public const string CHECKSTARTMENU_FRIEND_HOST = "HOST";

    public const string FRIENDITEMBASE_DAY = "{0}日前";
    public const string FRIENDITEMBASE_HOUR = "{0}時間前";
    public const string FRIENDITEMBASE_MIN = "{0}分前";

    public const string FRIENDSERACHRESULT_DAY = "{0}日前";
    public const string FRIENDSERACHRESULT_HOUR = "{0}時間前";
    public const string FRIENDSERACHRESULT_MIN = "{0}分前";

    public const string FRIENDSORTDIALOG_PLAYTIME = "遊戲時間";
    /// <summary>
    /// The \n puts the second word of each sort label on its own line, for example 等級 under 隊長.
    /// </summary>
    public const string FRIENDSORTDIALOG_LEADER_LEVEL = "隊長\n等級";
    public const string FRIENDSORTDIALOG_LEADER_ATTRIBUTES = "隊長\n屬性";
    public const string FRIENDSORTDIALOG_LEADER_HP = "隊長\nHP";
    public const string FRIENDSORTDIALOG_LEADER_ATTACK = "隊長\n攻擊力";
    public const string FRIENDSORTDIALOG_SORT = "排序";

    /// <summary>
    /// {2} is the number of summons, and {0} and {1} are joined by a colon ahead of it.
    /// </summary>
    public const string GACHATOPITEM_TEMPLATE_MESSAGE = "使用{0}:{1}進行{2}次召喚";
    /// <summary>
    /// {0} is the amount spent and {1} the summon count; the bracketed hex codes and [-] markers
    /// around them are kept as part of the value.
    /// </summary>
    public const string GACHATOPITEM_FRIENDPT = "使用[ffcc01]友情pt[00ff90]{0}[-]進行\n[e54500]{1}次[-]召喚";
    /// <summary>
    /// Same shape as GACHATOPITEM_FRIENDPT, with different markers and a unit (個) after {0}; both
    /// placeholders must stay when editing.
    /// </summary>
    public const string GACHATOPITEM_PT = "使用[FE6800]激突玉[00ff90]{0}個[-]進行\n[FFFF00]{1}次[-]召喚";
    public const string GACHATOPITEM_TICKET = "使用[FE6800]召喚券[00ff90]{0}張[-]進行\n[FFFF00]{1}次[-]召喚";

    public const string MISSIONLIST = "獎勵已發到禮品盒。";

    public const string PRESENTBOX_CARD = "卡";
    public const string PRESENTBOX_ITEM = "道具";
    public const string PRESENTBOX_POINT = "激鬥玉";

    public const string PRESENTLISTITEM_ITEM = "道具(ID={0})";
    public const string PRESENTLISTITEM_DAYTIME = "M月d日 HH:mm";
    /// <summary>
    /// Both operands are constants, so the concatenation is itself a compile-time constant. The
    /// appended 到期 contains no DateTime format letters and is copied literally after the time.
    /// </summary>
    public const string PRESENTLISTITEM_DAYTIME_REMAIN = "M月d日 HH:mm" + "到期";

    public const string COLLECTIONBUTTON_SORT = "排序";
    public const string COLLECTIONBUTTON_FILTER = "篩選";

    public const string LIBRARYCONTROLL_NUM = "編號順序";
    public const string LIBRARYCONTROLL_RARE_ASC = "稀有度昇順";
    public const string LIBRARYCONTROLL_RARE_DEC = "稀有度降順";
    public const string LIBRARYCONTROLL_OLD = "最舊的作品順";
    public const string LIBRARYCONTROLL_NEW = "最新的作品順";
    public const string LIBRARYCONTROLL_FIRE = "火";
    public const string LIBRARYCONTROLL_WATER = "水";
    public const string LIBRARYCONTROLL_SOIL = "土";
    public const string LIBRARYCONTROLL_WIND = "風";
    public const string LIBRARYCONTROLL_LIGHT = "光";
    public const string LIBRARYCONTROLL_DARKNESS = "闇";
    public const string LIBRARYCONTROLL_NOTHING = "無";
    /// <summary>
    /// Rarity filter labels run from 稀有1 to 稀有10, with one constant per level.
    /// </summary>
    public const string LIBRARYCONTROLL_RARE1 = "稀有1";
    public const string LIBRARYCONTROLL_RARE2 = "稀有2";
    public const string LIBRARYCONTROLL_RARE3 = "稀有3";
    public const string LIBRARYCONTROLL_RARE4 = "稀有4";
    public const string LIBRARYCONTROLL_RARE5 = "稀有5";
    public const string LIBRARYCONTROLL_RARE6 = "稀有6";
    public const string LIBRARYCONTROLL_RARE7 = "稀有7";
    public const string LIBRARYCONTROLL_RARE8 = "稀有8";
    public const string LIBRARYCONTROLL_RARE9 = "稀有9";
    public const string LIBRARYCONTROLL_RARE10 = "稀有10";

    public const string CARDDETAILBASE_COMMUNICATING = "通信中・・・";

    public const string EXECUTION_WARNING = "合成素材當中含有已經限界突破的卡片。是否確認繼續？";
    public const string EXECUTION_BREAK = "限界突破確認";

    /// <summary>
    /// These are team-sort option labels. MONSTERRAIDHENSEIMENU_1_2 to MONSTERRAIDHENSEIMENU_6_2
    /// hold parallel but separately worded labels, using 屬性 instead of 型 and adding 順 to the first.
    /// </summary>
    public const string MONSTERHENSEIMENU_ALL = "綜合能力";
    public const string MONSTERHENSEIMENU_PASSION = "熱情型優先";
    public const string MONSTERHENSEIMENU_Cool = "冷靜型優先";
    public const string MONSTERHENSEIMENU_Innocence = "純真型優先";
    public const string MONSTERHENSEIMENU_Charm = "魅力型優先";
    public const string MONSTERHENSEIMENU_PSYCHO = "心理型優先";

    public const string MONSTERSALEEXECUTION_SALE_WARNING = "※包含稀有卡片。";
    public const string MONSTERSALEEXECUTION_SALE_CONFIRM = "確認賣出";

    public const string MONSTERSTRENGTHENINGRESULT_STRENGTH = "強化";

    public const string MOSTERSTRENGTHENINGLIST_REBIRTH = "限突+{0}";
    public const string MOSTERSTRENGTHENINGLIST_AWAKE = "覺醒Lv.{0}";

    public const string NORMALCARDDETAIL_USES_TIME = "使用回數 {0}";

    public const string TRNMONSTERLISTBASE_ATTRIBUTE = "属性";
    public const string TRNMONSTERLISTBASE_LEVEL = "等級";
    public const string TRNMONSTERLISTBASE_HP = "HP";
    public const string TRNMONSTERLISTBASE_ATTACK_POWER = "攻撃力";
    public const string TRNMONSTERLISTBASE_FRIENDSHIP_FORCE = "友情力";
    public const string TRNMONSTERLISTBASE_RARITY = "稀有度";
    public const string TRNMONSTERLISTBASE_SELLING_PRICE_ORDER = "售價順";
    public const string TRNMONSTERLISTBASE_GETORDER = "入手順";
    public const string TRNMONSTERLISTBASE_CARDNO = "卡片No.";
    public const string TRNMONSTERLISTBASE_PASSION_TYPE = "情熱型";
    public const string TRNMONSTERLISTBASE_CALM_TYPE = "冷静型";
    public const string TRNMONSTERLISTBASE_NATURAL_TYPE = "天然型";
    public const string TRNMONSTERLISTBASE_CHARISMATIC_TYPE = "魅力型";
    public const string TRNMONSTERLISTBASE_PSYCHO_TYPE = "精神型";
    public const string TRNMONSTERLISTBASE_NOTYPE = "無類別";
    public const string TRNMONSTERLISTBASE_FRIENDSHIPATTACK = "友情 攻撃";
    public const string TRNMONSTERLISTBASE_FRIENDSHIPRECOVERY = "友情 回復";
    public const string TRNMONSTERLISTBASE_FRIENDSHIPACCELERATION = "友情 加速";
    public const string TRNMONSTERLISTBASE_OTHER = "其他";

    /// <summary>
    /// Unlike the {0} forms above, this value has no placeholder, so the number is not part of it.
    /// </summary>
    public const string UICARDCONTROLL_REBIRTH = "限突+";
    public const string UICARDCONTROLL_AWAKE = "覺醒Lv.";

    /// <summary>
    /// Debug text with two placeholders: {0} after the @ and {1} after IsCacheChecked:.
    /// </summary>
    public const string ABUNDLEHUNDLER_1_2 = "[isToLoadCoroutine] 重複待機 .while end @{0}: IsCacheChecked: {1}";

    /// <summary>
    /// Banner lines framed by dashes; the Server line starts with a space.
    /// </summary>
    public const string IPLAYERSETTING_1_2 = "---- 課金用公開鍵 ----";
    public const string IPLAYERSETTING_2_2 = " ---- Server用公開鍵 ----";

    public const string EXAMPLE1_1_2 = "暱稱@";

    public const string URIELEMENT_1_2 = "任何動畫名";

    public const string DIALOGCONTROLLER_1_2 = "確定";
    public const string DIALOGCONTROLLER_2_2 = "取消";

    public const string DEBUGLOG_1_2 = "使用例:Quebox 追加變更";

    public const string DEBUGLOGMANAGER_1_2 = "<< Debuglog 操作 >>";

    /// <summary>
    /// Mixes English and Chinese, and the second line begins with three spaces of indent after the
    /// \n.
    /// </summary>
    public const string APEVENT_ASSETBUNDLEVIEWER_1_2 = "Execute the LoadAll\n   or 取消 is DialogClose and AssetBundle is Stack.";
    public const string APEVENT_LOBBY_COOPMATCHINGMENU_1_2 = "Error";
    public const string APEVENT_LOBBY_DUNGEONCOOP_1_2 = "加入最愛";
    public const string APEVENT_LOBBY_RAIDBATTLECOOP_1_2 = "Guest";
    public const string APEVENT_LOBBY_RAIDBATTLECOOP_2_2 = "加入最愛";
    public const string APEVENT_LOBBY_RAIDBATTLECOOP_3_2 = "好友";

    public const string CHARACTERPLAYERSKILL_1_2 = "短縮回合数";

    /// <summary>
    /// Each step has one start message, and every text ends with 開始; the game step and main step
    /// prefixes separate the two groups.
    /// </summary>
    public const string BATTLESYSTEM_FLOW_1_2 = "game step: Boss登場中 開始";
    public const string BATTLESYSTEM_FLOW_2_2 = "game step: 登場處理中 開始";
    public const string BATTLESYSTEM_FLOW_3_2 = "game step: 沖擊波演出中 開始";
    public const string BATTLESYSTEM_FLOW_4_2 = "game step: 初期化處理 開始";
    public const string BATTLESYSTEM_FLOW_5_2 = "game step: 主要處理 開始";
    public const string BATTLESYSTEM_FLOW_6_2 = "game step: 完場 開始";
    public const string BATTLESYSTEM_FLOW_7_2 = "game step: 等待完結後的點擊 開始";
    public const string BATTLESYSTEM_FLOW_8_2 = "game step: Stage clear 開始";
    public const string BATTLESYSTEM_FLOW_9_2 = "game step: 等待Stage clear 後的點擊 開始";
    public const string BATTLESYSTEM_FLOW_10_2 = "game step: 等待Stage clear 的掉下物取得 開始";
    public const string BATTLESYSTEM_FLOW_11_2 = "game step: 進行去下一步驟的處理 開始";
    public const string BATTLESYSTEM_FLOW_12_2 = "game step: Continue後全員復活處理 開始";
    public const string BATTLESYSTEM_FLOW_13_2 = "game step: 失敗 開始";
    public const string BATTLESYSTEM_FLOW_14_2 = "game step: Continue的等待 開始";
    public const string BATTLESYSTEM_FLOW_15_2 = "game step: 放棄 開始";
    public const string BATTLESYSTEM_FLOW_16_2 = "game step: Result 開始";
    public const string BATTLESYSTEM_FLOW_17_2 = "game step: 遊戲終了 開始";
    public const string BATTLESYSTEM_FLOW_18_2 = "main step: 同期處理 開始";
    public const string BATTLESYSTEM_FLOW_19_2 = "main step: 遊戲終了的判定 開始";
    public const string BATTLESYSTEM_FLOW_20_2 = "main step: 玩家的回合 開始";
    public const string BATTLESYSTEM_FLOW_21_2 = "main step: 等待輸入指令的待機 開始";
    public const string BATTLESYSTEM_FLOW_22_2 = "main step: 玩家攻撃 開始";
    public const string BATTLESYSTEM_FLOW_23_2 = "main step: 機關的回合 開始";
    public const string BATTLESYSTEM_FLOW_24_2 = "main step: 敵攻撃 開始";
    public const string BATTLESYSTEM_FLOW_25_2 = "main step: 回合終了處理 開始";

    /// <summary>
    /// Two spaces follow the colon and one space trails the text, and both are part of the value.
    /// </summary>
    public const string BATTLESYSTEM_INPUT_1_2 = "MstepInputWait_Update:  找不到 mPlChr1 ";

    /// <summary>
    /// The NextBlock and GetWait prefixes split these step messages into a group of eight and a
    /// group of four.
    /// </summary>
    public const string BATTLESYSTEM_PROC_1_2 = "NextBlock step: 初期化 開始";
    public const string BATTLESYSTEM_PROC_2_2 = "NextBlock step: 等待點擊 開始";
    public const string BATTLESYSTEM_PROC_3_2 = "NextBlock step: 回收掉落物 , 等待玩家的復活 開始";
    public const string BATTLESYSTEM_PROC_4_2 = "NextBlock step: 淡出演出 開始";
    public const string BATTLESYSTEM_PROC_5_2 = "NextBlock step: 配置 開始";
    public const string BATTLESYSTEM_PROC_6_2 = "NextBlock step: 等待 開始";
    public const string BATTLESYSTEM_PROC_7_2 = "NextBlock step: 淡入演出 開始";
    public const string BATTLESYSTEM_PROC_8_2 = "NextBlock step: 終了(去主畫面) 開始";
    public const string BATTLESYSTEM_PROC_9_2 = "GetWait step: 玩家復活 開始";
    public const string BATTLESYSTEM_PROC_10_2 = "GetWait step: 火箭發射 開始";
    public const string BATTLESYSTEM_PROC_11_2 = "GetWait step: UI的掉下物落下 開始";
    public const string BATTLESYSTEM_PROC_12_2 = "GetWait step: 終了(去下一步驟) 開始";

    public const string ENEMYHPCONTROL_1_2 = "不能撃破";

    /// <summary>
    /// The first four fragments are concatenated to build a longer message, so their leading and
    /// trailing newlines matter.
    /// </summary>
    public const string ENEMYSKILLEFFECTOUT_1_2 = "們的\n";
    public const string ENEMYSKILLEFFECTOUT_2_2 = "的\n";
    public const string ENEMYSKILLEFFECTOUT_3_2 = "\n的效果消失了。";
    public const string ENEMYSKILLEFFECTOUT_4_2 = "掛かっているスキル\n的效果消失了。";
    /// <summary>
    /// Each of these fragments wraps one word between a bracketed six-hex-digit prefix and a
    /// closing [-]. ENEMYSKILLEFFECTOUT_5_2 to ENEMYSKILLEFFECTOUT_9_2 hold five type names, and
    /// ENEMYSKILLEFFECTOUT_10_2 to ENEMYSKILLEFFECTOUT_12_2 hold three effect names.
    /// </summary>
    public const string ENEMYSKILLEFFECTOUT_5_2 = "[FF0000]熱情[-]";
    public const string ENEMYSKILLEFFECTOUT_6_2 = "[00A0F0]冷靜[-]";
    public const string ENEMYSKILLEFFECTOUT_7_2 = "[00FF0F]純真[-]";
    public const string ENEMYSKILLEFFECTOUT_8_2 = "[FFF000]魅力[-]";
    public const string ENEMYSKILLEFFECTOUT_9_2 = "[64198C]心理[-]";
    public const string ENEMYSKILLEFFECTOUT_10_2 = "[FF0000]攻撃[-]";
    public const string ENEMYSKILLEFFECTOUT_11_2 = "[00FF0F]回復[-]";
    public const string ENEMYSKILLEFFECTOUT_12_2 = "[FFF000]加速[-]";

    /// <summary>
    /// Same text as STATUSCONTROLLER_RECOVERY, kept as its own constant.
    /// </summary>
    public const string STATUSCONTROLLER_1_2 = "[00FFC6]回復\n{0}";

    public const string LPDAPPQUESTSYSTEM_1_2 = "LPDAppQuestSystem: 追加系統";

    public const string LPDOTHERADVLIST_1_2 = "任務名：";

    public const string LOADJSONS_BUYSHOPITEM_1_2 = "不正當的購買商品";
    public const string LOADJSONS_BUYSHOPITEM_2_2 = "商品data取得失敗";
    public const string LOADJSONS_BUYSHOPITEM_3_2 = "商品販賣data取得失敗";
    public const string LOADJSONS_BUYSHOPITEM_4_2 = "商品販賣類別不正確";
    public const string LOADJSONS_BUYSHOPITEM_5_2 = "定價類型 不正確";

    public const string TOOLDATAATTRIBUTE_1_2 = "項目名";

    /// <summary>
    /// {0} takes the name that comes before 先生.
    /// </summary>
    public const string PARAMETERUSERPROFILE_1_2 = "{0}先生";
    /// <summary>
    /// Three placeholders over three lines: {0} is the remaining time, followed by TestTime:{1} and
    /// InTime:{2}. The spaces around each \n are part of the value.
    /// </summary>
    public const string PARAMETERUSERPROFILE_2_2 = "還有 {0} 便會全回復 \n TestTime:{1} \n InTime:{2}";
    /// <summary>
    /// {0} takes a minute count, so 15 gives 15分.
    /// </summary>
    public const string PARAMETERUSERPROFILE_3_2 = "{0}分";
    public const string PARAMETERUSERPROFILE_4_2 = "距離全回復還有";

    /// <summary>
    /// Three level labels in rising order: low, medium, high.
    /// </summary>
    public const string UICARDCONTROLL_1_2 = "低";
    public const string UICARDCONTROLL_2_2 = "中";
    public const string UICARDCONTROLL_3_2 = "高";
    public const string UICARDCONTROLL_4_2 = "確定";

    public const string COOPPOLICYPOPUP_1_2 = "・";

    public const string FRIENDLIST_1_2 = "編號:";
    public const string FRIENDLIST_2_2 = "加入最愛人数:";

    public const string FRIENDSORTDIALOG_1_2 = "加入最愛";

    public const string PRESENTBOX_1_2 = "道具";

    public const string MONSTEREXCHANGELIST_1_2 = "可以交換的卡片一覧";

    public const string MONSTERRAIDHENSEIMENU_1_2 = "綜合能力順";
    public const string MONSTERRAIDHENSEIMENU_2_2 = "熱情屬性優先";
    public const string MONSTERRAIDHENSEIMENU_3_2 = "冷靜屬性優先";
    public const string MONSTERRAIDHENSEIMENU_4_2 = "純真屬性優先";
    public const string MONSTERRAIDHENSEIMENU_5_2 = "魅力屬性優先";
    public const string MONSTERRAIDHENSEIMENU_6_2 = "心理屬性優先";

    public const string NORMALCARDDETAIL_1_2 = "技量計消費量 {0}";

    public const string RAIDBATTLEMAIN_1_2 = "前往去討伐";
    public const string RAIDBATTLEMAIN_2_2 = "收取成果";

    /// <summary>
    /// These single-character suffixes have no placeholder; RAIDBATTLEUSERINFO_1_2 repeats 位.
    /// </summary>
    public const string RAIDBATTLERANKINGLISTINFO_1_2 = "回";
    public const string RAIDBATTLERANKINGLISTINFO_2_2 = "位";

    public const string RAIDBATTLEUSERINFO_1_2 = "位";
    public const string RAIDBATTLEUSERINFO_2_2 = "範圍外";
    public const string RAIDBATTLEUSERINFO_3_2 = "分";

    public const string RAIDREMAINSTIMECOUNTER_1_2 = "終了";

    /// <summary>
    /// Takes five arguments: {0} to {2} fill year, month and day on the first line. {3:00}:{4:00}
    /// fills the second line, padding each part to two digits, so 9 and 5 give 09:05.
    /// </summary>
    public const string PAYMENTHISTORYITEM_1_2 = "{0}年{1}月{2}日\n{3:00}:{4:00}";

    /// <summary>
    /// The current value goes in {0} and the total in {1}, so 2 and 5 give 2/5 回合.
    /// </summary>
    public const string ACTIONTELOPDEFAULT_1_2 = "{0}/{1} 回合";

    /// <summary>
    /// In these unlock notices the level number is written into each text, not passed as a
    /// placeholder.
    /// </summary>
    public const string TUTORIALCOOPENABLE_1_2 = "等級5將會開放";
    public const string TUTORIALCOOPENABLE_2_2 = "等級10將會開放";
}
