/*
 * At awake it registers itself as the child list's receiver, hides the detail panel and binds the
 * close button. SelectUnitDetail fills and shows the panel from a MonsterJoin's master and owned
 * data. OnDetailClose plays a cancel sound and hides the panel again.
 */
using UnityEngine;

/// <summary>
/// モンスターボックス画面。一覧 (MonsterCardBoxList) でカードを選ぶと詳細 (unit_detail) を出す
/// </summary>
public class MonsterCardBox : UIControllBase
{
	MonsterCardBoxListTopMenu topMenu;
	GameObject unit_detail;

	protected override void awakeControll()
	{
		GetComponentInChildren<MonsterCardBoxList>(true).SetReceiver(this);
		unit_detail = findMonoBehaviour<UIWidget>("unit_detail").gameObject;
		unit_detail.SetActive(false);
		AddEventTrigger(getWidgetContainer<UIButton>("btn_detail_close").gameObject, this, "OnDetailClose", "onClick");
	}

	public void SetCardBoxListTopMenu(MonsterCardBoxListTopMenu menu)
	{
		topMenu = menu;
	}

	public void SelectUnitDetail(MonsterJoin mj)
	{
		unit_detail.SetActive(true);
		getWidget<UILabel>("Label_detail_name").text = mj.mst.name;
		getWidget<UILabel>("Label_detail_level").text = "Lv" + mj.trn.level + "/" + UtilityGame.CalcMaxLv(mj.mst.index);
		// Rarity is drawn as that many '0' characters; for example, chara_rare 3 gives "000".
		getWidget<UILabel>("Label_detail_rare").text = string.Empty.PadLeft(mj.mst.chara_rare, '0');
		getWidget<UILabel>("Label_detail_group").text = mj.mst.group;
		UISprite card = getWidget<UISprite>("detail_card");
		// int.Parse throws if the master index is not numeric.
		card.atlas = SystemBase<IconResManager>.Instance.GetChrAtlas(int.Parse(mj.mst.index));
		card.spriteName = mj.mst.image;
	}

	void OnDetailClose()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel");
		unit_detail.SetActive(false);
	}
}
