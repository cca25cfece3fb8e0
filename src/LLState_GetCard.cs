/// <summary>
/// State whose constructor adds a callback that copies the monster data, new flag and OK action
/// onto the current GetCard location instance.
/// </summary>
public class LLState_GetCard : LLState_Base<GetCard> {
	public LLState_GetCard(MstMonster MonsterData, bool NewFlag, System.Action PushOK) {
		Debug.Log("LLState_GetCard : construct {0}, {1} --------------------------", MonsterData.name, NewFlag);
		callback += new System.Action(()=>{
			Debug.Log("LLState_GetCard : callback");
			LocationEntityBase<GetCard>.getInstance().mMonsterData = MonsterData;
			LocationEntityBase<GetCard>.getInstance().mNewFlag = NewFlag;
			LocationEntityBase<GetCard>.getInstance().mPushOK = PushOK;
		});
	}
}
