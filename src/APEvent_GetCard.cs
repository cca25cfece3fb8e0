/// <summary>
/// カード入手画面の OK。画面を閉じてから LLState_GetCard に渡された mPushOK を呼ぶ
/// </summary>
public class APEvent_GetCard : AttachPrefabEvent_Base
{
	public void Event_GetCard_OK()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		GetCard card = LocationEntityBase<GetCard>.getInstance();
		System.Action ok = card.mPushOK;
		LocationEntityBase<BackGroundFrame>.RemoveLocation(card.state);
		if (ok != null) {
			ok();
		}
	}
}
