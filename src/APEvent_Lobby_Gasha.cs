/*
 * Drives the gacha lobby screen. Button handlers show confirmation dialogs built from
 * comma-separated message strings, and a confirmed draw creates a production-info object and a new
 * gacha request component. That request reports back through GachaResult, Event_ApiError or
 * Event_Warning. A good result is stored in GachaResultValue and passed to the result state after
 * a mask transition. A static reference to the gacha top object is set by Attach_GachaTop and
 * cleared in OnDestroy, which lets the static Event_Select_Update reach that object.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections;
using System.Collections.Generic;


class APEvent_Lobby_Gasha : APEvent_Lobby_ChildBase
{
	private static GameObject gobj_gachaTop;
	public static readonly string ProductionName = "_productioninfo";
	private GachaMainResult GachaResultValue;
	private GachaProductionInfo info;
	/// <summary>
	/// This class only writes this through SetGroupId, which the home banner handler calls with a
	/// number parsed from the banner image name.
	/// </summary>
	public static int m_groupId;

	public override void OnDestroy ()
	{
		gobj_gachaTop = null;
		base.OnDestroy ();
	}
    
	private void Attach_GachaTop(LPDSendMessageTelegram args)
	{
		gobj_gachaTop = args.gameObject;
	}
	
	private void Event_Select_StoneShop()
	{
		// The message splits on commas: entries 0 and 1 become the dialog text lines, and 2 and 3
		// the yes and no labels. The text must therefore hold at least four entries, or the
		// indexing throws.
		string[] messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_StoneShop" ).Split(',');
		
		Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
			{DialogController.selector.yes, new DialogController.Customize(){
					text = messages[2],
					action = ()=>{
						// Removes any LLState_Purchase already added to the background frame
						// before switching to that state again.
						LocationEntityBase<BackGroundFrame>.RemoveLocation(LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance(typeof(LLState_Purchase)));																						
						changeState ( typeof(LLState_Purchase) );
						DialogController.setActive(false);
					}
				}
			},
			{DialogController.selector.no, new DialogController.Customize(){
					text = messages[3],
					action = ()=>{
						DialogController.setActive(false);
					}
				}
			}
		};
		DialogController.setActive ( new string[]{messages[0],messages[1]}, info);
	}

	private void Event_Select_Friend_Point()
	{
		// Only a submit button is built here, so this message needs just three entries.
		string[] messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Friend_Point" ).Split(',');
		
		Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
			{DialogController.selector.submit, new DialogController.Customize(){
					text = messages[2],
					action = ()=>{
						DialogController.setActive(false);
					}
				}
			}
		};
		DialogController.setActive ( new string[]{messages[0],messages[1]}, info);
	}
	private void Event_Select_Inventory_Limit()
	{
		string[] messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Inventory_Limit" ).Split(',');
		
		Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
			{DialogController.selector.submit, new DialogController.Customize(){
					text = messages[2],
					action = ()=>{
						DialogController.setActive(false);
					}
				}
			}
		};
		DialogController.setActive ( new string[]{messages[0],messages[1]}, info);
	}
	private void Event_Select_Ticket(Gachasetting gachasetting)
	{

		// The name falls back to empty when the item id is not a key in the master item table; the
		// name is then fed into the message.
		string item_name = string.Empty;
		Dictionary<string, MstItem> itemlist = MstItemGetter.GetAll ();
		if ( itemlist.ContainsKey ( gachasetting.itemId.ToString () ) ) {
			item_name = itemlist[gachasetting.itemId.ToString ()].name;
		}
		
		string[] messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Ticket", item_name ).Split(',');

		Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
			{DialogController.selector.submit, new DialogController.Customize(){
					text = messages[2],
					action = ()=>{
						DialogController.setActive(false);
					}
				}
			}
		};
		DialogController.setActive ( new string[]{messages[0],messages[1]}, info);
	}

	private void Event_Select_Lottery(Gachasetting gachasetting)
	{
		// A zero gacha id or a zero draw count returns at once, without a dialog.
		if(gachasetting.gachaId == 0 || gachasetting.dischargeNumber == 0){
			return;
		}

        UserProfile profile = ParameterUserProfile.OwnerProfile;

		string[] messages = null;
		switch(gachasetting.GachaType){
		case "Point":
			if(gachasetting.dischargeNumber == 1) {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Point_Once", gachasetting.cost, gachasetting.cost, profile.friendPoint, gachasetting.name ).Split(',');
			}else {
				// The cost per draw comes from integer division, and the draw count is capped by
				// the friend points. Example: Price 1000 over 10 draws gives per_price 100; with
				// 350 points, using_cnt is min(3, 10) = 3 and 300 points are shown. If Price is
				// smaller than the draw count, per_price is 0 and using_cnt stays 0.
				int using_cnt = 0;
				int per_price = 0;
				if( gachasetting.dischargeNumber > 1 ){
					per_price = gachasetting.Price / gachasetting.dischargeNumber;
					if(per_price > 0){
						using_cnt = Math.Min (profile.friendPoint / per_price, gachasetting.dischargeNumber);						
					}
				}
				// The second value is the points actually spent, using_cnt * per_price, not the
				// gacha's listed cost.
				messages = Messages.get (this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Point_More", gachasetting.cost, using_cnt * per_price, profile.friendPoint, gachasetting.name, using_cnt).Split(',');
			}
		break;
		case "Stone":
			if(gachasetting.dischargeNumber == 1) {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Stone_Once", gachasetting.cost, gachasetting.cost, profile.totalPaidPoint, gachasetting.name ).Split(',');
			}else {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Stone_More", gachasetting.cost, gachasetting.cost, profile.totalPaidPoint, gachasetting.name, gachasetting.dischargeNumber).Split(',');
			}
		break;
		case "Ticket":
			string item_name = string.Empty;
			Dictionary<string, MstItem> itemlist = MstItemGetter.GetAll ();
			if ( itemlist.ContainsKey ( gachasetting.itemId.ToString () ) ) {
				item_name = itemlist[gachasetting.itemId.ToString ()].name;
			}
			if(gachasetting.dischargeNumber == 1) {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Ticket_Once", gachasetting.cost, gachasetting.cost,  gachasetting.costNum, gachasetting.name, item_name).Split(',');
			}else {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Ticket_More", gachasetting.cost, gachasetting.cost, gachasetting.costNum, gachasetting.name, item_name, gachasetting.dischargeNumber).Split(',');
			}
			break;
		case "Raid":
			if(gachasetting.dischargeNumber == 1) {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Raid_Once", gachasetting.cost, gachasetting.cost,  gachasetting.costNum, gachasetting.name).Split(',');
			}else {
				messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_Select_Lottery_Raid_More", gachasetting.cost, gachasetting.cost, gachasetting.costNum, gachasetting.name, gachasetting.dischargeNumber).Split(',');
			}
			break;
		// Any other gacha type leaves messages null, so no dialog appears.
		default:
			break;
		}
		if(messages != null){
			Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
				{DialogController.selector.yes, new DialogController.Customize(){
						text = messages[2],
						action = ()=>{
							// The confirmation is closed before the request is started.
							DialogController.setActive(false);
							Lottery (gachasetting);
						}
					}
				},
				{DialogController.selector.no, new DialogController.Customize(){
						text = messages[3],
						action = ()=>{
							DialogController.setActive(false);
						}
					}
				}
			};
			
			DialogController.setActive ( new string[]{messages[0],messages[1]}, info);
		}
	}

	private void Lottery(Gachasetting gachasetting)
	{
		// Only one object with this name is kept: an earlier one is destroyed before its
		// replacement is created.
		GameObject prod = GameObject.Find (ProductionName);
		if ( prod != null ) {
			UnityEngine.Object.Destroy (prod);
		}

		GameObject g = new GameObject ();
		g.name = ProductionName;
		g.AddComponent<GachaProductionInfo> ();
		info = g.GetComponent<GachaProductionInfo> ();

		info.m_DischargeNumber = gachasetting.dischargeNumber;
		info.m_GachaType = gachasetting.GachaType;
		info.m_GroupID = gachasetting.groupId;

		// Any earlier request component on this object is destroyed and a new one is added, so
		// each draw carries its own gacha id, draw count and callbacks.
		LoadJsons_GachaMain load_json = base.gameObject.GetComponent<LoadJsons_GachaMain> ();
		if(load_json != null ){
			UnityEngine.Object.Destroy (load_json);			
		}
		load_json = base.gameObject.AddComponent<LoadJsons_GachaMain> ();
		load_json.gacha_id = gachasetting.gachaId;
		load_json.discharge_number = gachasetting.dischargeNumber;

		load_json.onFinish = GachaResult;
		load_json.onError = Event_ApiError;
        load_json.onWarning = Event_Warning;
	}

    private void Event_Warning(LoadJsons_GachaMain.DataStatus status)
    {
        // On the out-of-data status, the current request instance gets a handler that reloads the
        // gacha settings on the Lobby's coroutine runner. The warning message is shown for every
        // status.
        if (status == LoadJsons_GachaMain.DataStatus.outofdata)
        {
            var newload = ILoadJsonUserNlib<JsonData_GachaMain, JsonData_GachaMain>.GetInstance() as LoadJsons_GachaMain;
            if (newload != null)
            {
                newload.onOutOfDataError = () =>
                {
                    Lobby.getInstance().StartCoroutine(ReLoadGachaSetting());
                };
            }
        }
        LoadJsons_GachaMain.WarningMessage(status);
    }

	private System.Collections.IEnumerator ReLoadGachaSetting()
	{
		// Only runs when a settings loader already exists on the Lobby; otherwise nothing is
		// reloaded. The old loader is replaced, and the coroutine yields for as long as the loop
		// reports continuing, which its condition ties to the new loader not yet being loaded.
		var old = Lobby.getInstance().gameObject.GetComponent<LoadJsons_Gachasetting>();
		if(old != null){
			UnityEngine.Object.Destroy(old);
			var neo = Lobby.getInstance().gameObject.AddComponent<LoadJsons_Gachasetting>();
			TryLoop loop = new TryLoop(0).setMethod(()=>{
					return !neo.isLoaded();
			});
			while (loop.Next()) {
				yield return true;
			}

			// Once loading is done, the top menu on this object, if there is one, rebuilds itself
			// from the new settings.
			var gacha = gameObject.GetComponent<GachaTopMenu>();
			if(gacha != null){
				gacha.ReloadGachaTopMenu();
			}
		}
	}

	private void GachaResult(GachaMainResult val)
	{
		// Both the data status and the result code of the request must be zero. Any other value
		// logs and drops the result, leaving the dialog and state as they were.
		int data_status = ILoadJsonUserNlib<JsonData_GachaMain, JsonData_GachaMain>.GetInstance().response_container.data_status;
		int result_code = ILoadJsonUserNlib<JsonData_GachaMain, JsonData_GachaMain>.GetInstance().response_container.result_code;
		if ( data_status != 0 || result_code != 0 ) {
			Debug.Log ("====================================================== GachaResult  data_status:{0}",data_status);
			return;
		}

		GachaResultValue = val;
		if ( GachaResultValue.gachaResult == null ) {
			Debug.Log ("====================================================== GachaResult  gachaResult is null");
			return;
		}
		Debug.Log ("======================== GachaResult =====================");
		DialogController.setActive (false);
        // The mask calls Event_GachaResult by its method name as a string, so renaming that method
        // breaks the transition.
        OneTimeMaskManager.InMask(typeof(LLState_Lobby_GachaResult), 0f, new EventDelegate(this, "Event_GachaResult"));
		
		// After each successful draw, the settings loader is marked to reload.
		var load_gachasetting = ILoadJsonUserNlib<JsonData_Gachasetting, Gachasetting>.GetInstance() as LoadJsons_Gachasetting;
		load_gachasetting.isReload = true;
	}

	void Event_GachaResult()
	{
        // The result state is built from the stored result and placed in additive_state before
        // changeState switches to that type.
        BackGroundFrame.additive_state = new LLState_Lobby_GachaResult(GachaResultValue);
        changeState(typeof(LLState_Lobby_GachaResult));
	}

	void Event_ApiError()
	{
		string[] messages = Messages.get(this.transform, "APEvent_Lobby_Gasha.Event_ApiError" ).Split(',');
		
		Dictionary<DialogController.selector, DialogController.Customize> info = new Dictionary<DialogController.selector, DialogController.Customize>{
			{DialogController.selector.yes, new DialogController.Customize(){
					text = messages[2],
					action = ()=>{
						DialogController.setActive(false);
					}
				}
			}
		};
		
		DialogController.setActive ( new string[]{messages[0],messages[1]}, info);
	}

	/// <summary>
	/// This does nothing until Attach_GachaTop has run, or after OnDestroy has cleared the
	/// reference. Unity's object test also counts a destroyed object as false.
	/// </summary>
	public static void Event_Select_Update () {
		if ( gobj_gachaTop ) {
			gobj_gachaTop.SendMessage ( "GachaSettingUpdate" );
		}
	}

	public static void SetGroupId(int _groupId){
		m_groupId = _groupId;
	}
}
