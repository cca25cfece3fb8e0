/*
 * Maps numeric server error codes to the recovery step the loader runs, and defines those steps as
 * static delegates that take an ILoadStreamInfo. Each table entry pairs a code with its symbolic
 * name, an optional skip flag and one of the LoadRecoverActions delegates. Every delegate begins
 * with setError. When info is present, setError appends the step's ActionType to
 * info.From.RecoverActions and stores the step's name in info.From.error. After that, a step
 * throws, clears that record, reloads, or opens a dialog or a login state; their buttons or
 * callback then retry through toRetry, restart at LLState_BootFrame or open an external page.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The codes follow a block pattern. HTTP statuses, the 1000 block, 12000, 30000, the 50000 payment
/// block and 110000-119999 go to toError. The 10000 session block goes to toLogin and 11000 to
/// toMaintenance. The 20000 database block and most of the 40000 account block go to toTitle.
/// Within the 40000 block, 40003 and 40008 use toVersionUp, 40005 uses toAccountLock and 40004 uses
/// noAction. Every code from 121000 upward uses noAction.
/// </summary>
public static class LoadJsonsNlib_ErrorCode
{
    /// <summary>
    /// The collection initializer calls Add once per entry, so a repeated key would throw while the
    /// type initializes. Each action value is the delegate held by the LoadRecoverActions field
    /// when this table is built, so reassigning that field later leaves stored entries unchanged.
    /// Nine entries set skip to true: 40004, 160002, 169995, 200001 and the five 2010xx codes. The
    /// others leave it at its default.
    /// </summary>
    public static readonly Dictionary<int, NlibErrorInfo> List = new Dictionary<int, NlibErrorInfo>(){
		{ 403 , new NlibErrorInfo(){ code = @"HTTP_STATUS_FORBIDDEN"                                         ,action = LoadRecoverActions.toError 	      }},
		{ 404 , new NlibErrorInfo(){ code = @"HTTP_STATUS_NOT_FOUND_FOUND"                                   ,action = LoadRecoverActions.toError 	      }},
		{ 500 , new NlibErrorInfo(){ code = @"HTTP_STATUS_INTERNAL_SERVER_ERROR"                             ,action = LoadRecoverActions.toError 	      }},
		{ 503 , new NlibErrorInfo(){ code = @"HTTP_STATUS_SERVICE_UNAVAILABLE"                               ,action = LoadRecoverActions.toError 	      }},
		{ 1000 , new NlibErrorInfo(){ code = @"SYSTEM_ERROR"                                                  ,action = LoadRecoverActions.toError 	      }},
		{ 1001 , new NlibErrorInfo(){ code = @"FATAL_ERROR"                                                  ,action = LoadRecoverActions.toError 	      }},
		{ 1002 , new NlibErrorInfo(){ code = @"NOT_SUPPORTED"                                                ,action = LoadRecoverActions.toError 	      }},
		{ 1003 , new NlibErrorInfo(){ code = @"UNKNOWN"                                                      ,action = LoadRecoverActions.toError 	      }},
		{ 10000 , new NlibErrorInfo(){ code = @"INVALID_SESSION"                                             ,action = LoadRecoverActions.toLogin 	      }},
		{ 10001 , new NlibErrorInfo(){ code = @"INVALID_IP"                                                  ,action = LoadRecoverActions.toLogin 	      }},
		{ 10002 , new NlibErrorInfo(){ code = @"INVALID_SESSION_KEY"                                         ,action = LoadRecoverActions.toLogin 	      }},
		{ 10003 , new NlibErrorInfo(){ code = @"INVALID_SESSION_STATE"                                       ,action = LoadRecoverActions.toLogin 	      }},
		{ 10004 , new NlibErrorInfo(){ code = @"INVALID_SESSION_VERSION"                                     ,action = LoadRecoverActions.toLogin 	      }},
		{ 10005 , new NlibErrorInfo(){ code = @"SESSION_AUTH_FAILED"                                         ,action = LoadRecoverActions.toLogin 	      }},
		{ 10006 , new NlibErrorInfo(){ code = @"SESSION_EXISTS"                                              ,action = LoadRecoverActions.toLogin 	      }},
		{ 11000 , new NlibErrorInfo(){ code = @"MAINTENANCE"                                                 ,action = LoadRecoverActions.toMaintenance      }},
		{ 12000 , new NlibErrorInfo(){ code = @"BUSY"                                                        ,action = LoadRecoverActions.toError 	      }},
		{ 20000 , new NlibErrorInfo(){ code = @"DB_ERROR"                                                    ,action = LoadRecoverActions.toTitle 	      }},
		{ 20001 , new NlibErrorInfo(){ code = @"DB_CONNECT_FAILED"                                           ,action = LoadRecoverActions.toTitle 	      }},
		{ 20002 , new NlibErrorInfo(){ code = @"DB_READ_FAILED"                                              ,action = LoadRecoverActions.toTitle 	      }},
		{ 20003 , new NlibErrorInfo(){ code = @"DB_WRITE_FAILED"                                             ,action = LoadRecoverActions.toTitle 	      }},
		{ 30000 , new NlibErrorInfo(){ code = @"INVALID_PARAM"                                               ,action = LoadRecoverActions.toError 	      }},
		{ 40000 , new NlibErrorInfo(){ code = @"LOGIN_FAILED"                                                ,action = LoadRecoverActions.toTitle 	      }},
		{ 40001 , new NlibErrorInfo(){ code = @"CREATE_ACCOUNT_LOCK"                                         ,action = LoadRecoverActions.toTitle 	      }},
		{ 40002 , new NlibErrorInfo(){ code = @"ACCOUNT_LOCK"                                                ,action = LoadRecoverActions.toTitle 	      }},
		{ 40003 , new NlibErrorInfo(){ code = @"INVALID_VERSION"                                             ,action = LoadRecoverActions.toVersionUp      }},
		{ 40004 , new NlibErrorInfo(){ code = @"ACCOUNT_NEED_FIX"                                            ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 40005 , new NlibErrorInfo(){ code = @"ACCOUNT_LOGIN_LOCK"                                          ,action = LoadRecoverActions.toAccountLock      }},
		{ 40006 , new NlibErrorInfo(){ code = @"ACCOUNT_SESSION_LOCK"                                        ,action = LoadRecoverActions.toTitle 	      }},
		{ 40007 , new NlibErrorInfo(){ code = @"ACCOUNT_NOT_FOUND"                                           ,action = LoadRecoverActions.toTitle 	      }},
		{ 40008 , new NlibErrorInfo(){ code = @"INVALID_APP_VERSION"                                         ,action = LoadRecoverActions.toVersionUp      }},
		{ 40009 , new NlibErrorInfo(){ code = @"INVALID_RES_VERSION"                                         ,action = LoadRecoverActions.toTitle 	      }},
		{ 40010 , new NlibErrorInfo(){ code = @"TAKEOVER_DATA_NOT_FOUND"                                     ,action = LoadRecoverActions.toTitle 	      }},
		{ 40011 , new NlibErrorInfo(){ code = @"INVALID_TAKEOVER_STATE"                                      ,action = LoadRecoverActions.toTitle 	      }},
		{ 40012 , new NlibErrorInfo(){ code = @"ACCOUNT_EXISTS"                                              ,action = LoadRecoverActions.toTitle 	      }},
		{ 50000 , new NlibErrorInfo(){ code = @"PAYMENT_FAILED"                                              ,action = LoadRecoverActions.toError 	      }},
		{ 50001 , new NlibErrorInfo(){ code = @"PAYMENT_ACCESS_FAIED"                                        ,action = LoadRecoverActions.toError 	      }},
		{ 50002 , new NlibErrorInfo(){ code = @"PAYMENT_INVALID_RESPONSE"                                    ,action = LoadRecoverActions.toError 	      }},
		{ 50003 , new NlibErrorInfo(){ code = @"UNKNOWN_PRODUCT_ID"                                          ,action = LoadRecoverActions.toError 	      }},
		{ 50004 , new NlibErrorInfo(){ code = @"PAYMENT_PROCESSED"                                           ,action = LoadRecoverActions.toError 	      }},
		{ 50005 , new NlibErrorInfo(){ code = @"INVALID_BUNDLE_ID"                                           ,action = LoadRecoverActions.toError 	      }},
		{ 110000 , new NlibErrorInfo(){ code = @"GAME_ERROR"                                                 ,action = LoadRecoverActions.toError 	      }},
		{ 110002 , new NlibErrorInfo(){ code = @"GAME_NO_LOGIN_BONUS"                                        ,action = LoadRecoverActions.toError 	      }},
		{ 119000 , new NlibErrorInfo(){ code = @"GAME_INVALID"                                               ,action = LoadRecoverActions.toError 	      }},
		{ 119998 , new NlibErrorInfo(){ code = @"GAME_USER_INIT_FAILED"                                      ,action = LoadRecoverActions.toError 	      }},
		{ 119999 , new NlibErrorInfo(){ code = @"GAME_INTERNAL_ERROR"                                        ,action = LoadRecoverActions.toError 	      }},
		{ 121000 , new NlibErrorInfo(){ code = @"NEED_REGIST_AGE_LIMIT"                                      ,action = LoadRecoverActions.noAction }},
		{ 130000 , new NlibErrorInfo(){ code = @"INVENTORY_EXTEBD_NEED_COST"                                 ,action = LoadRecoverActions.noAction }},
		{ 130001 , new NlibErrorInfo(){ code = @"INVENTORY_EXTEBD_PAID_EXTEND_MAX"                           ,action = LoadRecoverActions.noAction }},
		{ 139000 , new NlibErrorInfo(){ code = @"INVENTORY_INVALID"                                          ,action = LoadRecoverActions.noAction }},
		{ 139998 , new NlibErrorInfo(){ code = @"INVENTORY_EXTEBD_SELECT_USERDATA"                           ,action = LoadRecoverActions.noAction }},
		{ 139999 , new NlibErrorInfo(){ code = @"INVENTORY_EXTEBD_UPDATE_USERDATA"                           ,action = LoadRecoverActions.noAction }},
		{ 140000 , new NlibErrorInfo(){ code = @"PRESENT_ERROR"                                              ,action = LoadRecoverActions.noAction }},
		{ 140001 , new NlibErrorInfo(){ code = @"PRESENT_EMPTY"                                              ,action = LoadRecoverActions.noAction }},
		{ 140002 , new NlibErrorInfo(){ code = @"PRESENT_RECEIVED"                                           ,action = LoadRecoverActions.noAction }},
		{ 140003 , new NlibErrorInfo(){ code = @"PRESENT_NO_PRESENT"                                         ,action = LoadRecoverActions.noAction }},
		{ 149000 , new NlibErrorInfo(){ code = @"PRESENT_INVALID"                                            ,action = LoadRecoverActions.noAction }},
		{ 149005 , new NlibErrorInfo(){ code = @"PRESENT_FALIED_TO_SELECT_USERDATA"                          ,action = LoadRecoverActions.noAction }},
		{ 149006 , new NlibErrorInfo(){ code = @"PRESENT_FALIED_TO_UPDATE_USERDATA"                          ,action = LoadRecoverActions.noAction }},
		{ 149999 , new NlibErrorInfo(){ code = @"PRESENT_INTERNAL_ERROR"                                     ,action = LoadRecoverActions.noAction }},
		{ 150000 , new NlibErrorInfo(){ code = @"FRIEND_ERROR"                                               ,action = LoadRecoverActions.noAction }},
		{ 150001 , new NlibErrorInfo(){ code = @"FRIEND_MY_DATA_MAX"                                         ,action = LoadRecoverActions.noAction }},
		{ 150002 , new NlibErrorInfo(){ code = @"FRIEND_DATA_MAX"                                            ,action = LoadRecoverActions.noAction }},
		{ 150003 , new NlibErrorInfo(){ code = @"FRIEND_ALREADY_FRINED"                                      ,action = LoadRecoverActions.noAction }},
		{ 150004 , new NlibErrorInfo(){ code = @"FRIEND_ALREADY_REQUEST"                                     ,action = LoadRecoverActions.noAction }},
		{ 150005 , new NlibErrorInfo(){ code = @"FRIEND_REQUEST_MAX"                                         ,action = LoadRecoverActions.noAction }},
		{ 150006 , new NlibErrorInfo(){ code = @"FRIEND_NO_FRIEND_REQUEST"                                   ,action = LoadRecoverActions.noAction }},
		{ 151000 , new NlibErrorInfo(){ code = @"FRIEND_EXTEBD_NEED_COST"                                    ,action = LoadRecoverActions.noAction }},
		{ 151001 , new NlibErrorInfo(){ code = @"FRIEND_EXTEBD_PAID_EXTEND_MAX"                              ,action = LoadRecoverActions.noAction }},
		{ 151002 , new NlibErrorInfo(){ code = @"FRIEND_EXTEBD_UPDATE_DATA"                                  ,action = LoadRecoverActions.noAction }},
		{ 159988 , new NlibErrorInfo(){ code = @"FRIEND_TARGET_OWN_USER"                                     ,action = LoadRecoverActions.noAction }},
		{ 159989 , new NlibErrorInfo(){ code = @"FRIEND_INVALID_UID"                                         ,action = LoadRecoverActions.noAction }},
		{ 159990 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_SELECT_USER_DATA"                          ,action = LoadRecoverActions.noAction }},
		{ 159991 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_UPDATE_USER_DATA"                          ,action = LoadRecoverActions.noAction }},
		{ 159992 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_SELECT_HELPER_DATA"                        ,action = LoadRecoverActions.noAction }},
		{ 159993 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_SELECT_SNS_USER_DATA"                      ,action = LoadRecoverActions.noAction }},
		{ 159994 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_UPDATE_SNS_USER_DATA"                      ,action = LoadRecoverActions.noAction }},
		{ 159995 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_SELECT_FRIEND_DATA"                        ,action = LoadRecoverActions.noAction }},
		{ 159996 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_UPDATE_FRIEND_DATA"                        ,action = LoadRecoverActions.noAction }},
		{ 159997 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_SELECT_APPLY_DATA"                         ,action = LoadRecoverActions.noAction }},
		{ 159998 , new NlibErrorInfo(){ code = @"FRIEND_FALIED_TO_UPDATE_APPLY_DATA"                         ,action = LoadRecoverActions.noAction }},
		{ 159999 , new NlibErrorInfo(){ code = @"FRIEND_INTERNAL_ERROR"                                      ,action = LoadRecoverActions.noAction }},
		{ 160000 , new NlibErrorInfo(){ code = @"QUEST_ERROR"                                                ,action = LoadRecoverActions.noAction }},
		{ 160001 , new NlibErrorInfo(){ code = @"QUEST_ON_QUEST"                                             ,action = LoadRecoverActions.noAction }},
		{ 160002 , new NlibErrorInfo(){ code = @"QUEST_NO_QUEST"                                             ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 160003 , new NlibErrorInfo(){ code = @"QUEST_LOCKED"                                               ,action = LoadRecoverActions.noAction }},
		{ 160004 , new NlibErrorInfo(){ code = @"QUEST_NEED_STAMINA"                                         ,action = LoadRecoverActions.noAction }},
		{ 160005 , new NlibErrorInfo(){ code = @"QUEST_OVER_ITEM_COUNT"                                      ,action = LoadRecoverActions.noAction }},
		{ 160006 , new NlibErrorInfo(){ code = @"QUEST_ILLEGAL_QUEST"                                        ,action = LoadRecoverActions.noAction }},
		{ 160007 , new NlibErrorInfo(){ code = @"QUEST_NEED_PAIDPOINT"                                       ,action = LoadRecoverActions.noAction }},
		{ 160008 , new NlibErrorInfo(){ code = @"QUEST_EVENT_SCHEDULE_ERROR"                                 ,action = LoadRecoverActions.noAction }},
		{ 160009 , new NlibErrorInfo(){ code = @"QUEST_QUEST_ID_MISMATCH"                                    ,action = LoadRecoverActions.noAction }},
		{ 160010 , new NlibErrorInfo(){ code = @"QUEST_ILLEGAL_INSTANCE"                                     ,action = LoadRecoverActions.noAction }},
		{ 169994 , new NlibErrorInfo(){ code = @"QUEST_INVALID"                                              ,action = LoadRecoverActions.noAction }},
		{ 169995 , new NlibErrorInfo(){ code = @"QUEST_DATA_NOT_FOUND"                                       ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 169996 , new NlibErrorInfo(){ code = @"QUEST_MASTER_DATA_NOT_FOUND"                                ,action = LoadRecoverActions.noAction }},
		{ 169998 , new NlibErrorInfo(){ code = @"QUEST_FALIED_TO_UPDATE_USERDATA"                            ,action = LoadRecoverActions.noAction }},
		{ 169999 , new NlibErrorInfo(){ code = @"QUEST_FALIED_TO_UPDATE_QUESTDATA"                           ,action = LoadRecoverActions.noAction }},
		{ 170000 , new NlibErrorInfo(){ code = @"NEWS_ERROR"                                                 ,action = LoadRecoverActions.noAction }},
		{ 170001 , new NlibErrorInfo(){ code = @"NEWS_NO_NEWS_INFO"                                          ,action = LoadRecoverActions.noAction }},
		{ 180000 , new NlibErrorInfo(){ code = @"LIBRARY_ERROR"                                              ,action = LoadRecoverActions.noAction }},
		{ 180001 , new NlibErrorInfo(){ code = @"LIBRARY_NO_LIBRARY_DATA"                                    ,action = LoadRecoverActions.noAction }},
		{ 190000 , new NlibErrorInfo(){ code = @"BANNER_ERROR"                                               ,action = LoadRecoverActions.noAction }},
		{ 190001 , new NlibErrorInfo(){ code = @"BANNER_NO_BANNER_INFO"                                      ,action = LoadRecoverActions.noAction }},
		{ 200001 , new NlibErrorInfo(){ code = @"INVENTORY_SELL_EMPTY"                                       ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 201011 , new NlibErrorInfo(){ code = @"INVENTORY_COMBINE_BASE_NOT_EXIST"                           ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 201012 , new NlibErrorInfo(){ code = @"INVENTORY_COMBINE_MATERIAL_NOT_EXIST"                       ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 201019 , new NlibErrorInfo(){ code = @"INVENTORY_COMBINE_BASE_LEVEL_MAX"                           ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 201021 , new NlibErrorInfo(){ code = @"INVENTORY_EVOLUTION_BASE_NOT_EXIST"                         ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 201022 , new NlibErrorInfo(){ code = @"INVENTORY_EVOLUTION_MATERIAL_NOT_EXIST"                     ,skip   = true                       ,action = LoadRecoverActions.noAction }},
		{ 210000 , new NlibErrorInfo(){ code = @"GACHA_ERROR"                                                ,action = LoadRecoverActions.noAction }},
		{ 211001 , new NlibErrorInfo(){ code = @"GACHA_SPACE_SHORT"                                          ,action = LoadRecoverActions.noAction }},
		{ 211002 , new NlibErrorInfo(){ code = @"GACHA_COST_SHORT"                                           ,action = LoadRecoverActions.noAction }},
		{ 211003 , new NlibErrorInfo(){ code = @"GACHA_INVALID_TERM"                                         ,action = LoadRecoverActions.noAction }},
		{ 219995 , new NlibErrorInfo(){ code = @"GACHA_FALIED_TO_UPDATE_RESULT_DATA"                         ,action = LoadRecoverActions.noAction }},
		{ 219996 , new NlibErrorInfo(){ code = @"GACHA_FALIED_TO_UPDATE_GACHA_USER_DATA"                     ,action = LoadRecoverActions.noAction }},
		{ 219997 , new NlibErrorInfo(){ code = @"GACHA_FALIED_TO_SELECT_PRIZE_DATA"                          ,action = LoadRecoverActions.noAction }},
		{ 219998 , new NlibErrorInfo(){ code = @"GACHA_FALIED_TO_SELECT_GACHA_DATA"                          ,action = LoadRecoverActions.noAction }},
		{ 219999 , new NlibErrorInfo(){ code = @"GACHA_INTERNAL_ERROR"                                       ,action = LoadRecoverActions.noAction }},

    };
}

/// <summary>
/// Some delegates call others by field name; toTitle and toLogin both call toRetry. A lambda reads
/// that field when it runs, not when it is created, so the order of fields in this class does not
/// matter.
/// </summary>
public static class LoadRecoverActions
{
    /// <summary>
    /// setError records these values: it appends each one to the loader's RecoverActions list and
    /// uses its ToString name as the error string, so renaming a member changes the text stored in
    /// From.error.
    /// </summary>
    public enum ActionType
    {
        toError,                        //エラー画面へ移行
        noAction,                    //何もしない
        toTitle,            //タイトル画面へ移行
        toVersionUp,        //バージョンアップ促す画面へ移行
        toLogin,            //ログイン画面へ移行
        toRetry,            //リトライ
        toMaintenance,        //メンテナ中
        toAccountLock,        //アカウントロック
    }

    /// <summary>
    /// The exception is thrown only after setError has recorded the step, so a caller that catches
    /// it can still read From.error and RecoverActions, even though the exception carries no
    /// message.
    /// </summary>
    public static Action<ILoadStreamInfo> toError = (info) =>
    {
        setError(info, ActionType.toError);
        throw new System.Exception();
    };

    /// <summary>
    /// Records noAction and then wipes the record, so the loader is left as if no error had
    /// occurred.
    /// </summary>
    public static Action<ILoadStreamInfo> noAction = (info) =>
    {
        setError(info, ActionType.noAction);
        // Clearing both the error and the list also drops entries added by earlier steps. For
        // example, a list holding toRetry, noAction becomes empty.
        info.From.error = null;
        info.From.RecoverActions.Clear();
    };

    /// <summary>
    /// Prompts for an update. The key and the error code select a text that is split on commas.
    /// Parts 0 and 1 go to the dialog, parts 2 and 3 label Yes and No, and part 4 is a URL, so the
    /// text must hold at least five parts.
    /// </summary>
    public static Action<ILoadStreamInfo> toVersionUp = (info) =>
    {
        setError(info, ActionType.toVersionUp);
        // With a null info, the literal "empty" is passed as the code; setError has already
        // returned early in that case.
        var message = Messages.get(LocationEntityBase<BackGroundFrame>.getInstance().transform, "RecoverActions.toVersionUp", info != null ? info.errorInfo.code : "empty").Split(',');
        // Yes opens the store with the Android bundle identifier from LoaderSetting. No opens part
        // 4 after trimming, because Split keeps the space that follows a comma. For example, "A,
        // B, C, D, E" yields " E", and Trim turns it into "E".
        DialogController.setActive( new string[] { message[0], message[1] },
            new Dictionary<DialogController.selector, DialogController.Customize>() {
                { DialogController.selector.yes, new DialogController.Customize() { text = message[2], action =( ( )=> { PluginInterface.LaunchAppStore( LoaderSetting.instance.android_bundleIdentifier ) ; } ) } },
                { DialogController.selector.no,  new DialogController.Customize() { text = message[3], action = ( ( )=> { UnityEngine.Application.OpenURL( message[4].Trim()  ) ; } ) } }
            } );
    };

    /// <summary>
    /// Offers a retry or a restart. Both buttons hide the dialog with setActive(false, false)
    /// before they move on.
    /// </summary>
    public static Action<ILoadStreamInfo> toTitle = (info) =>
    {
        setError(info, ActionType.toTitle);
        // Uses the same comma layout as toVersionUp, but only parts 0 to 3 are read, so four parts
        // are enough here.
        var message = Messages.get(LocationEntityBase<BackGroundFrame>.getInstance().transform, "RecoverActions.toTitle", info != null ? info.errorInfo.code : "empty").Split(',');
        DialogController.setActive( new string[] { message[0], message[1] }, new Dictionary<DialogController.selector, DialogController.Customize>() {
            { DialogController.selector.yes, new DialogController.Customize() { text = message[2], action = ( ( )=>{
                // Retrying the same info records toRetry after toTitle and calls From.Reload.
                DialogController.setActive( false, false );
                toRetry( info );
            } ) } },
            { DialogController.selector.no,  new DialogController.Customize() { text = message[3], action = ( ( )=>{
                // Restarts at the boot frame with forceOpen set, so this stream is not reloaded.
                DialogController.setActive( false, false );
                BackGroundFrame.next_state = new LLState_BootFrame( forceOpen : true );
            } ) } }
        } );
    };

    /// <summary>
    /// Routes through a login check before retrying. The wait flag is keyed by info.GetHashCode(),
    /// so the true set below and the false set in the callback refer to the same request.
    /// </summary>
    public static Action<ILoadStreamInfo> toLogin = (info) =>
    {
        setError(info, ActionType.toLogin);
        var state = new LLState_LoginCheck(forceOpen : true);
        // The callback first removes the login state's location, then retries, and only then
        // releases the wait, so the wait stays set until Reload has been called.
        state.execute_action = () =>
        {
            LocationEntityBase<LoginCheck>.RemoveLocation( state );
            toRetry( info );
            LoadBase.isWaiting( false, info.GetHashCode() );
        };
        // The wait is raised before the state is handed to additive_state, so the callback's
        // release always follows a raise with the same key.
        LoadBase.isWaiting( true, info.GetHashCode() );
        BackGroundFrame.additive_state = state;
    };

    /// <summary>
    /// Records toRetry and asks the owning loader to reload. toTitle and toLogin both end here, so
    /// their RecoverActions list holds their own type followed by toRetry, for example toLogin then
    /// toRetry, and From.error ends as "toRetry".
    /// </summary>
    public static Action<ILoadStreamInfo> toRetry = (info) =>
    {
        setError(info, ActionType.toRetry);
        info.From.Reload();
    };

    /// <summary>
    /// Shows a maintenance dialog built from the same five-part comma text as toVersionUp.
    /// </summary>
    public static Action<ILoadStreamInfo> toMaintenance = (info) =>
    {
        setError(info, ActionType.toMaintenance);
        var message = Messages.get(LocationEntityBase<BackGroundFrame>.getInstance().transform, "RecoverActions.toMaintenance", info != null ? info.errorInfo.code : "empty").Split(',');
        // Yes hides the dialog and restarts at the boot frame. No opens the trimmed part 4 and
        // does not call setActive(false, false).
        DialogController.setActive( new string[] { message[0], message[1] }, new Dictionary<DialogController.selector, DialogController.Customize>() {
            { DialogController.selector.yes, new DialogController.Customize() { text = message[2], action =( ( )=>{
                DialogController.setActive( false, false );
                BackGroundFrame.next_state = new LLState_BootFrame( forceOpen : true );
            } ) } },
            { DialogController.selector.no,  new DialogController.Customize() { text = message[3], action = ( ( )=> { UnityEngine.Application.OpenURL( message[4].Trim() ) ; } ) } }
        } );
    };

    /// <summary>
    /// Builds a single-button dialog from the comma text, reading parts 0 to 2, so three parts are
    /// enough.
    /// </summary>
    public static Action<ILoadStreamInfo> toAccountLock = (info) =>
    {
        setError(info, ActionType.toAccountLock);
        var message = Messages.get(LocationEntityBase<BackGroundFrame>.getInstance().transform, "RecoverActions.toAccountLock", info != null ? info.errorInfo.code : "empty").Split(',');
        // Only the submit selector is filled in, so hiding the dialog and restarting at the boot
        // frame is the one choice offered.
        DialogController.setActive( new string[] { message[0], message[1] }, new Dictionary<DialogController.selector, DialogController.Customize>() {
            { DialogController.selector.submit, new DialogController.Customize() { text = message[2], action = ( ( )=>{
                DialogController.setActive( false, false );
                BackGroundFrame.next_state = new LLState_BootFrame( forceOpen : true );
            } ) } }
        } );
    };

    /// <summary>
    /// Runs first in every step. The warning is logged even for a null info, with "null" in place
    /// of the loader type, but after that a null info returns here and nothing is recorded.
    /// </summary>
    static void setError(ILoadStreamInfo info, ActionType t)
    {
		Debug.LogWarning( "RecoverActions: {0}   {1}" , t.ToString() , info != null ? info.From.GetType().ToString() : "null" );
        if (info == null) return;
        // The list is appended to, not replaced, so repeated steps on one loader build a history,
        // while From.error keeps only the latest name.
        info.From.RecoverActions.Add( t );
        info.From.error = t.ToString();
    }
}
