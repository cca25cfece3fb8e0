/*
 * Posts the continue request for the quest with mSendContinueID as "continue_id", stores the data
 * status the response reports, and after a load whose result code and data status are both zero
 * reports one gem spent on a continue for the current Quest instance. The response data type and
 * the master model for continue items are declared alongside it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// QUESTCONTINUE api を使うクエストのコンティニュー処理
/// 
/// 一つのコンティニューにつき、api が一つあることが前提
/// </summary>
public class LoadJsons_QuestContinue : ILoadJsonUserNlib< JsonData_QuestContinue, QuestContinueSetting >
{
	//data statusの列挙
	public enum DATA_STATUS {
		
		/// コンティニュー用の石が足りない
		SHORT_OF_POINT    = 160014,

		/// すでにコンティニューしている (別のコンティニュー画面の場合)
		ALREADY_CONTINUE  = 160015
	};


	// setings
	public string mSendContinueID;
	
	public int 	mDataStatus;
	
	public override string getMyApiName( ){
		return ApiTarget.Name.ContinueQuest.ToString( );
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
	    Dictionary<string, object> post = new Dictionary<string,object>();
	    post.Add( "continue_id", mSendContinueID );

	    return post;
	}
	
	public override void OnDataStatus (int status)
	{
		// Any integer casts without error; codes not in DATA_STATUS fall through to the default
		// branch.
		DATA_STATUS ds = (DATA_STATUS)status;
		
		switch( ds )
		{
			
		case DATA_STATUS.SHORT_OF_POINT:
			
			Debug.Log ("data_status : SHORT_OF_POINT-----------------------");
			break;
			
		default:
			break;
		}
		
		// Every status is kept, including ALREADY_CONTINUE and codes the enum does not list, so
		// callers can read it after the call.
		mDataStatus = status;
	}
	
	public override void OnLoad ()
	{
		base.OnLoad ();
		
		if ( response_container.result_code == 0 &&
		    response_container.data_status == 0 )
		{
			Quest quest = Quest.getInstance();

			// With no current Quest instance the gem report is skipped.
			if( quest != null )
			{
				FiveRocksManager.SendGemUsed( FiveRocksManager.eGemUseType.CONTINUE, 1, UtilityGame.GetQuestId( quest.questtelegram ) );
			}
		}
	}

}

//api レスポンス用ユーザーデータ
public class JsonData_QuestContinue : LitJson.JsonData { }

///コンティニュー項目用のマスターデータモデル
[System.Serializable]
public class QuestContinueSetting : ISetting
{
	public int category { get; set; }
	public int itemId   { get; set; }
	public int count    { get; set; }
}
