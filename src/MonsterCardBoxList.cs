/*
 * Shows the player's owned monster cards on the card box screen. It keeps only cards whose master
 * card type is normal or one of three extra types, and flags cards that sit in a normal or raid
 * deck. Taps and long presses go to the owning box, which must first be registered through
 * SetReceiver.
 */
using UnityEngine;
using static ChrDefine;

public class MonsterCardBoxList : TrnMonsterListBase
{
	MonsterCardBox cardboxRoot;

	public MonsterCardBoxList()
	{
	}

	public void SetView(bool flag)
	{
	}

	public void SetReceiver(MonsterCardBox root)
	{
		this.cardboxRoot = root;
	}

	/// <summary>
	/// Compares the master card type with the enum value cast to int; a card without master data
	/// never matches.
	/// </summary>
	bool CheckCardType(MonsterJoin mj, eCardType type)
	{
		if (mj.mst == null)
		{
			return false;
		}
		return mj.mst.card_type == (int)type;
	}

	#region MonoBehaviour methods

	protected override void awakeControll()
	{
		base.awakeControll();
	}

	protected override void startControll()
	{
		base.startControll();
	}

	protected override void updateControll()
	{
		base.updateControll();
	}

	protected override void destroyControll()
	{
		base.destroyControll();
	}

	#endregion

	/// <summary>
	/// A card with no owned data (trn) or no registered box does nothing, not even a sound.
	/// </summary>
	protected override void OnCardClick(UICardControll ucc)
	{
		if (this.cardboxRoot != null && ucc.monsterJoin != null && ucc.monsterJoin.trn != null)
		{
			SystemBase<AudioManager2>.Instance.ReqSE("se_Accept", null);
			this.cardboxRoot.SelectUnitDetail(ucc.monsterJoin);
		}
	}

	/// <summary>
	/// Behaves exactly like a tap, opening the same unit detail.
	/// </summary>
	protected override void OnCardLongPress(UICardControll ucc)
	{
		if (this.cardboxRoot != null && ucc.monsterJoin != null && ucc.monsterJoin.trn != null)
		{
			SystemBase<AudioManager2>.Instance.ReqSE("se_Accept", null);
			this.cardboxRoot.SelectUnitDetail(ucc.monsterJoin);
		}
	}

	/// <summary>
	/// The base filter runs first; a card with no master data keeps the base result unchanged.
	/// </summary>
	protected override bool CheckFilter(MonsterJoin mj)
	{
		bool result = base.CheckFilter(mj);
		if (result && mj.mst != null)
		{
			result = (UtilityGame.IsCardTypeNormal(mj.mst.card_type) || mj.mst.card_type == (int)eCardType.ChrDefine_CARD_TYPE_5 || mj.mst.card_type == (int)eCardType.ChrDefine_CARD_TYPE_6 || mj.mst.card_type == (int)eCardType.ChrDefine_CARD_TYPE_8);
		}
		return result;
	}

	protected override void CardBaseSetting(ref CardObjBase cardBase)
	{
		base.CardBaseSetting(ref cardBase);
		MonsterJoin monsterJoin = cardBase.monsterJoin;
		bool inDeck = false;
		bool inRaidDeck = false;
		// Cards missing master or owned data are always shown as not in use.
		if (monsterJoin != null && monsterJoin.mst != null && monsterJoin.trn != null)
		{
			inDeck = this.DeckUseInventoryIds.Contains(monsterJoin.trn.userInventoryId);
			inRaidDeck = this.RaidDeckUseInventoryIds.Contains(monsterJoin.trn.userInventoryId);
		}
		UICardControll uiCardControll = cardBase.uiCardControll;
		if (uiCardControll != null)
		{
			// Set when the inventory id is in either deck list.
			uiCardControll.Use = (inDeck || inRaidDeck);
		}
	}
}
