/*
 * Fills a card's icon and labels once, in Start, from master and owned data assigned before then,
 * and tells a tap apart from a long press. OnPress records the time on press. On a release after
 * 0.5 seconds or more it fires onLongPress and resets pressTime to -1, so the click that follows
 * is dropped.
 */
using UnityEngine;

/// <summary>
/// カード一枚の表示。子の card (アイコン)・Label_param (LabelParam の内容)・use (デッキ使用中)・
/// rebirth (限界突破率) を Start で出す。タップは onClick、長押しは onLongPress
/// </summary>
public class UICardControll : MonoBehaviour
{
	public enum LabelParamEnum { Level, RareOnly }

	public MonsterJoin monsterJoin;
	public MstMonster mstMonster;
	public bool Use;
	public bool SpriteRebirth;
	public int SpriteRebirthRate;
	public LabelParamEnum LabelParam = LabelParamEnum.Level;
	public System.Action<UICardControll> onClick, onLongPress;

	const float LONG_PRESS_TIME = 0.5f;
	float pressTime = -1f;

	void Start()
	{
		UISprite card = transform.Find("card").GetComponent<UISprite>();
		// The master index is parsed as an int to pick the atlas; a non-numeric index throws.
		card.atlas = SystemBase<IconResManager>.Instance.GetChrAtlas(int.Parse(mstMonster.index));
		card.spriteName = mstMonster.image;
		// Rarity is shown as that many zeros: chara_rare 3 gives "000". Without owned data only
		// rarity can be shown.
		transform.Find("Label_param").GetComponent<UILabel>().text = (LabelParam == LabelParamEnum.RareOnly || monsterJoin == null)
			? string.Empty.PadLeft(mstMonster.chara_rare, '0') : "Lv" + monsterJoin.trn.level;
		transform.Find("use").gameObject.SetActive(Use);
		Transform rebirth = transform.Find("rebirth");
		rebirth.gameObject.SetActive(SpriteRebirth);
		// The rate text is set even when the label is hidden.
		rebirth.GetComponent<UILabel>().text = SpriteRebirthRate + "%";
	}

	void OnPress(bool pressed)
	{
		if (pressed) {
			pressTime = Time.realtimeSinceStartup;
		} else if (pressTime >= 0f && Time.realtimeSinceStartup - pressTime >= LONG_PRESS_TIME) {
			pressTime = -1f;
			if (onLongPress != null) { onLongPress(this); }
		}
	}

	void OnClick()
	{
		// 長押しの後のクリックは無視
		if (pressTime < 0f) { return; }
		// Reset here so each press gives at most one callback.
		pressTime = -1f;
		if (onClick != null) { onClick(this); }
	}
}
