/*
 * Lists owned monsters that can evolve. A card click stores baseJoin and fills the confirmation
 * with material names and price. Execution.OnEvolutionStart adds a fresh EvolveInventory loader
 * whose onFinish goes to OnEvolutionFinish. That method removes the loader, then either shows the
 * evolved name and reloads profile and box, or shows a refusal dialog.
 */
using LitJson;

/// <summary>
/// 進化画面。進化できる所持モンスターを並べ、選ぶと進化確認 (MonsterEvolutionConfirmation) を出す。
/// 確認には進化の素材とお金 (UtilityGame.CalcEvolMaterial / CalcEvolPrice) を出す。
/// 確認の「はい」で evolutionExecution が EvolveInventory を送り、進化先の名前を出してボックスとプロフィールを読み直す。
/// 断られたら結果を消してダイアログ ("MonsterEvolution.Refused") を出す。読み込みは一回ごとに捨てる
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
			// The lambda captures load so OnEvolutionFinish can read its response and destroy it;
			// baseJoin must already be set by a card click.
			load.onFinish = (evolved) => root.OnEvolutionFinish(load, evolved);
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
		// A card is kept only if the base filter passes, its card type can evolve, and its
		// evolution target id is not the empty string.
		return base.CheckFilter(mj) && UtilityGame.IsCardTypeEvolutionPossible(mj.mst.card_type) && UtilityGame.CalcEvolId(mj.mst.index) != string.Empty;
	}

	protected override void OnCardClick(UICardControll ucc)
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		baseJoin = ucc.monsterJoin;
		confirmation.SetReceiver(this);
		confirmation.SetView(true);
		confirmation.SetUnit(baseJoin.mst);
		string[] materials = UtilityGame.CalcEvolMaterial(baseJoin.mst.index);
		for (int i = 0; i < materials.Length; i++) {
			// Material master ids are replaced in place by their names, then joined with 、 into
			// the cost message.
			materials[i] = ISettingGetter<JsonData, MstMonster>.table(materials[i]).name;
		}
		getWidget<UILabel>("Label_cost").text = Messages.get(LocationEntityBase<Lobby>.getInstance().transform, "MonsterEvolution.Cost",
			string.Join("、", materials), UtilityGame.CalcEvolPrice(baseJoin.mst.index));
	}

	void OnEvolutionFinish(LoadJsons_EvolveInventory load, TrnMonster evolved)
	{
		Destroy(load);
		UILabel result = getWidget<UILabel>("Label_result");
		if (evolved == null) {
			result.text = "";
			// result_code wins when it is non-zero, else data_status is used; for example,
			// result_code 0 and data_status 5 gives 5.
			int status = load.response_container.result_code != 0 ? load.response_container.result_code : load.response_container.data_status;
			string[] text = Messages.get(LocationEntityBase<Lobby>.getInstance().transform, "MonsterEvolution.Refused", status).Split(',');
			DialogController.setActive(new string[] { text[0], text[1], text[2] }, () => DialogController.setActive(false));
			return;
		}
		result.text = ISettingGetter<JsonData, MstMonster>.table(evolved.inventoryId).name;
		OwnerProfileManager.Reload();
		MonsterManager.Reload();
	}
}
