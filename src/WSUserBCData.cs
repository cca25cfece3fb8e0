/// <summary>
/// ルームで送受信するメッセージ本体(JSON). vsid は常に送信者自身のもの.
/// </summary>
public class WSUserBCData
{
	//	ユニット表示情報
	public class ObjUnitView
	{
		/// <summary>
		/// The four fields of ObjUnitView are all ints, so unit data travels as numbers only.
		/// </summary>
		public int		id;
		public int		level;
		public int		lCount;		//	限界突破数
		public int		awLv;		//	覚醒レベル
	}

	public class ObjVec3
	{
		public double	x;
		public double	y;
		public double	z;

		/// <summary>
		/// The empty constructor lets the object be created first and its fields filled afterwards;
		/// the other one sets all three axes at once.
		/// </summary>
		public ObjVec3() {}
		public ObjVec3( double x, double y, double z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	//	ルーム
	public class RoomInNotify
	{
		/// <summary>
		/// Each vsid in these classes names the sender, as the class comment says, never the
		/// receiver.
		/// </summary>
		public string	vsid;
		public string	roomId;
	}

	public class RoomOut
	{
		/// <summary>
		/// Stored as an int, so the enum travels as its number.
		/// </summary>
		public int		reason;		//	Room.RoomDestroyReason
	}

	public class RoomOutNotify
	{
		public string	vsid;
	}

	//	ルーム設定. 時間は秒
	public class RoomInfoResp
	{
		public string	roomId;
		public double	opMaxTime;
		public double	opInterval;
		public double	continueTime;
		public double	respTimeout;
		public string	location;
	}

	//	マッチング
	public class MatchingUserDataNotify
	{
		public string	vsid;
		public string	gameuserId;
		public ObjUnitView	unit1;		//	リーダー
		public ObjUnitView	unit2;		//	サブ
		public string	name;
		public string	lsId;		//	リーダースキル
		public int		hp;
		public int		attack;
		public int		awRank;
		/// <summary>
		/// RcvMatchingUserDataNotify below carries only vsid and retryCnt back.
		/// </summary>
		public int		retryCnt;
	}

	public class RcvMatchingUserDataNotify
	{
		public string	vsid;
		public int		retryCnt;
	}

	public class QuestReadyNotify
	{
		public string	vsid;
		/// <summary>
		/// The same two fields as RcvQuestReadyNotify; the request and its reply differ only by
		/// class.
		/// </summary>
		public int		retryCnt;
	}

	public class RcvQuestReadyNotify
	{
		public string	vsid;
		public int		retryCnt;
	}

	//	バトル
	public class OperateDataNotify
	{
		public string	vsid;
		public int		chrId;
		public ObjVec3	dir;
		/// <summary>
		/// An int holding the enum's number.
		/// </summary>
		public int		mouseInfo;		//	BattleSystem.MouseButtonInfo
		public double	time;			//	残り操作時間(秒)
	}

	public class LaunchNotify
	{
		public string	vsid;
		public int		chrId;
		public ObjVec3	dir;
	}

	public class SkillUseNotify
	{
		public string	vsid;
		public int		useUnitId;		//	PlList1 のインデックス
	}

	public class BreakImpactNotify
	{
		public string	vsid;
	}

	//	バトルの同期. kind は WSCoopBattle.SyncStepType. RcvGameStepNotify も同じ形
	public class GameStepNotify
	{
		public string	vsid;
		/// <summary>
		/// An int holding the SyncStepType number; step is a plain counter beside it.
		/// </summary>
		public int		kind;
		public int		step;
		public bool		isSync;		//	受け取ったら RcvGameStepNotify を返す
		public bool		isHost;		//	ホストの指示
	}

	//	RcvBlockEndNotify も同じ形
	public class BlockEndNotify
	{
		public string	vsid;
		/// <summary>
		/// BlockEndNotify and RcvBlockEndNotify share the fields vsid and block.
		/// </summary>
		public int		block;
	}

	public class ContinueNotify
	{
		public string	vsid;
		public string	continueId;
		/// <summary>
		/// Sent as the eGSTEP number, not as a name.
		/// </summary>
		public int		selected;		//	BattleSystem.eGSTEP
	}

	public class RetireNotify
	{
		public string	vsid;
	}

	//	定型チャット
	public class PatternChatNotify
	{
		public string	vsid;
		/// <summary>
		/// msgId and chrId are plain ints; the text and the character they stand for are not part
		/// of the message.
		/// </summary>
		public int		msgId;
		public int		chrId;
	}
}
