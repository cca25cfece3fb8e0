/*
 * Shows the gacha results one card at a time. When the result screen loads, NextCard queues an
 * LLState_GetCard for the next monster and passes itself as the OK callback. After the last card
 * it switches to the gacha tab. Execute also reloads the owner profile and the monster data.
 */
using LitJson;

/// <summary>
/// ガチャ結果。画面を読み終えたら引いたモンスターを1枚ずつ LLState_GetCard で見せ、最後の OK でガチャタブへ戻る
/// (戻るとこのステートは外される)。石・ポイントとボックスは読み直す
/// </summary>
public class LLState_Lobby_GachaResult : LLState_Lobby_Base<Lobby_GachaResult>
{
	GachaMainResult result;
	int index = 0;

	public LLState_Lobby_GachaResult(GachaMainResult result) : base(true)
	{
		this.result = result;
		callback += () => {
			LocationEntityBase<Lobby_GachaResult>.getInstance().OnLoaded += NextCard;
		};
	}

	public override void Execute()
	{
		base.Execute();
		OwnerProfileManager.Reload();
		MonsterManager.Reload();
	}

	void NextCard()
	{
		// An empty result goes straight to the gacha tab.
		if (index >= result.gachaResult.Count) {
			APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Gasha));
			return;
		}
		TrnMonster trn = result.gachaResult[index++];
		BackGroundFrame.additive_state = new LLState_GetCard(ISettingGetter<JsonData, MstMonster>.table(trn.inventoryId), trn.isNew, NextCard);
	}

	public void RemoveLocation()
	{
		LocationEntityBase<BackGroundFrame>.RemoveLocation(this);
	}
}
