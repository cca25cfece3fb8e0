using LitJson;

/// <summary>
/// 進化画面。進化できる所持モンスターを並べ、選ぶと進化確認 (MonsterEvolutionConfirmation) を出す。
/// 確認の「はい」で evolutionExecution が EvolveInventory を送り、進化先の名前を出してボックスとプロフィールを読み直す
/// </summary>
public class MonsterEvolution : TrnMonsterListBase
{
	public class Execution
	{
		public MonsterEvolution root;

		public void OnEvolutionStart()
		{
			LoadJsons_EvolveInventory load = root.gameObject.AddComponent<LoadJsons_EvolveInventory>();
			load.user_inventory_id = root.baseJoin.trn.userInventoryId;
			load.onFinish = root.OnEvolutionFinish;
		}
	}

	public Execution evolutionExecution;
	MonsterJoin baseJoin;
	MonsterEvolutionConfirmation confirmation;

	protected override void awakeControll()
	{
		base.awakeControll();
		evolutionExecution = new Execution() { root = this };
		confirmation = GetComponentInChildren<MonsterEvolutionConfirmation>(true);
	}

	// 進化先のあるもの
	protected override bool CheckFilter(MonsterJoin mj)
	{
		return base.CheckFilter(mj) && UtilityGame.IsCardTypeEvolutionPossible(mj.mst.card_type) && UtilityGame.CalcEvolId(mj.mst.index) != string.Empty;
	}

	protected override void OnCardClick(UICardControll ucc)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		baseJoin = ucc.monsterJoin;
		confirmation.SetReceiver(this);
		confirmation.SetView(true);
		confirmation.SetUnit(baseJoin.mst);
	}

	void OnEvolutionFinish(TrnMonster evolved)
	{
		getWidget<UILabel>("Label_result").text = ISettingGetter<JsonData, MstMonster>.table(evolved.inventoryId).name;
		OwnerProfileManager.Reload();
		MonsterManager.Reload();
	}
}
