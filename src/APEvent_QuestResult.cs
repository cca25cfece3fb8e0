/*
 * Fills the result labels from the stored EndQuest result. Next hands a new quest check for the
 * current quest to the frame.
 */
using UnityEngine;

/// <summary>
/// クエスト結果画面：報酬（EndQuest の答え）と、累計経験値からのユーザーレベルを出す。次へでクリア後のストーリーを通ってロビーへ戻る
/// </summary>
public class APEvent_QuestResult : AttachPrefabEvent_Base
{
	void Start()
	{
		QuestEndResult result = LoadJsons_QuestEnd.getQuestEndResult();
		// Before any result is stored, the labels keep their prefab text.
		if (result == null) {
			return;
		}
		transform.Find("Label_get_exp").GetComponent<UILabel>().text = result.get_exp.ToString();
		transform.Find("Label_get_money").GetComponent<UILabel>().text = result.get_money.ToString();
		// The level comes from the total exp after the quest, not from the exp just gained.
		transform.Find("Label_level").GetComponent<UILabel>().text = UtilityGame.CalcUserLvFromTotalExp(result.exp).ToString();
	}

	void Event_Select_Next()
	{
		BackGroundFrame.next_state = new LLState_QuestCheck(Quest.getInstance());
	}
}
