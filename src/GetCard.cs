/*
 * Shows the card-get screen. Once the screen has loaded, View picks the super-rare panel when
 * chara_rare is 4 or more and the normal panel otherwise. It fills that panel's name label, New
 * marker and card sprite from mMonsterData and mNewFlag, so both must be set before loading ends.
 */
using UnityEngine;

/// <summary>
/// カード入手画面。LLState_GetCard が値を入れ、読み終わったら (OnLoaded) レア度のパネル
/// (UILayer/Panel/GetCard_SuperRare か GetCard_Normal) に名前・カード・New を出す
/// </summary>
public class GetCard : LocationDefault<GetCard>
{
	public MstMonster mMonsterData;
	public bool mNewFlag;
	public System.Action mPushOK;

	public override void AutoComponentPreAction()
	{
		base.AutoComponentPreAction();
		OnLoaded = View;
	}

	void View()
	{
		// レア度4以上はスーパーレア
		Transform panel = transform.Find((mMonsterData.chara_rare >= 4) ? "UILayer/Panel/GetCard_SuperRare" : "UILayer/Panel/GetCard_Normal");
		panel.gameObject.SetActive(true);
		panel.Find("Label_name").GetComponent<UILabel>().text = mMonsterData.name;
		panel.Find("new").gameObject.SetActive(mNewFlag);
		// The monster's index is a string, so it is parsed to int here to pick the card sprite
		// through CardResManager.
		SystemBase<CardResManager>.Instance.SetupAtlas(int.Parse(mMonsterData.index), panel.Find("card").GetComponent<UISprite>());
	}
}
