using LitJson;

/// <summary>
/// クエスト開始 API の共通部分：応答の data を QuestStartResult にして持つ
/// </summary>
public abstract class LoadJsons_QuestStartBase<TJson> : ILoadJsonUserNlib< TJson, QuestStartResult > where TJson : JsonData
{
	static QuestStartResult result;

	/// 今回の開始結果（未到着は null）
	public static QuestStartResult getQuestStartResult( ){
		return result;
	}

	public override void Awake ()
	{
		base.Awake ();
		result = null;
	}

	public override void setParams<T> (T val)
	{
		json = val as TJson;
		result = JsonMapper.ToObject<QuestStartResult>( json.ToJson( ) );
	}
}
