/*
 * Drives the monster tab of a running client and checks what its screens and the test server's
 * account show. ToMonster reaches the lobby with extra monsters and both deck slots set, switches
 * the lobby to the monster state, and opens one sub-screen through Open. Open waits for the tab's
 * button, taps it and then waits for the sub-screen's layer. Each test then reads labels with Text
 * and taps paths under that sub-screen's root. The last test loads a one-row limit-break table
 * into the static getter and calls the rate check with no client running.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using GameServer;

/// <summary>The monster tab: the box with its filter and deck marks, a card's detail, evolution through its confirmation.</summary>
public class MonsterTests
{
	static GameRun ToMonster(string screen, out UserAccount account, params string[] monsters)
	{
		var run = GachaTests.ToLobby(out account, a => {
			foreach (string m in monsters) GachaApis.AddMonster(a, m);
			// The normal deck (false) gets inventory 1 and the raid deck (true) gets inventory 4;
			// the box test expects exactly these two cards to carry a use mark.
			LobbyApis.Decks(a, false)[0]["userInventoryIds"] = new JsonArray("1");
			LobbyApis.Decks(a, true)[0]["userInventoryIds"] = new JsonArray("4");
		});
		// Open waits for the tab's button, so this state change does not have to have taken effect
		// when the call returns.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Monster));
		Open(run, screen);
		return run;
	}

	/// <summary>
	/// The screen name is joined without a separator: "CardBox" waits on
	/// Lobby_Monster/UILayerNonCamera/btn_CardBox, taps it, then waits on
	/// Lobby_MonsterCardBox/UILayerNonCamera, which is the sub-screen's own root.
	/// </summary>
	static void Open(GameRun run, string screen)
	{
		run.Until("Lobby_Monster/UILayerNonCamera/btn_" + screen);
		run.Tap("Lobby_Monster/UILayerNonCamera/btn_" + screen);
		run.Until("Lobby_Monster" + screen + "/UILayerNonCamera");
	}

	static string Text(string path)
	{
		// Find returns null for a missing path, so GetComponent then throws; call this only after
		// a wait on the same path.
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void BoxListsTheOwnedCardsItsFilterKeepsWithDeckMarksAndOpensADetail()
	{
		UserAccount a;
		using (var run = ToMonster("CardBox", out a, "1", "2", "3", "101", "201")) {
			const string box = "Lobby_MonsterCardBox/UILayerNonCamera";
			// The wait is on card_4 rather than card_5, so the next line can assert that card_5 is
			// absent: five monsters are owned but four are listed.
			run.Until(box + "/list/grid/card_4/card");
			Assert.Equal("モンスターボックス", Text(box + "/top_menu/Label_title"));
			// card type 7 (201) is not listed; the deck (1) and the raid deck (4) are marked
			Assert.Null(GameObject.Find(box + "/list/grid/card_5"));
			// Indices 1 to 4 are checked for a use child, and the result must be exactly 1 and 4
			// in that order.
			Assert.Equal(new[] { "1", "4" }, Enumerable.Range(1, 4).Select(i => i.ToString()).Where(i => GameObject.Find(box + "/list/grid/card_" + i + "/use") != null));
			Assert.Equal("Lv1", Text(box + "/list/grid/card_2/Label_param"));

			run.Tap(box + "/list/grid/card_2");
			Assert.Equal("ミズハ", Text(box + "/unit_detail/Label_detail_name"));
			Assert.Equal("Lv1/10", Text(box + "/unit_detail/Label_detail_level"));
			run.Tap(box + "/unit_detail/btn_detail_close");
			Assert.Null(GameObject.Find(box + "/unit_detail"));

			run.Tap(box + "/top_menu/btn_back");
			// Leaving the box is judged by its additional state instance being gone, not by its
			// screen object.
			run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Lobby_MonsterCardBox>() == null, "box closed");
		}
	}

	[Fact]
	public void EvolutionConfirmationShowsRatesMaterialsAndPriceYesEvolvesAndARefusalShowsItsMessage()
	{
		UserAccount a;
		using (var run = ToMonster("Shinka", out a, "1", "101", "101", "2", "1")) {
			// 1500 covers one evolution at 1,000 and leaves 500, which is less than a second
			// evolution's price.
			a.Profile.money = 1500;
			const string screen = "Lobby_MonsterShinka/UILayerNonCamera";
			// only the monsters with an evolution (1 -> 3) are listed
			run.Until(screen + "/grid/card_5/card");
			Assert.Null(GameObject.Find(screen + "/grid/card_2"));
			run.Tap(screen + "/grid/card_1");
			const string conf = screen + "/evolution_confirmation";
			run.Until(conf + "/offset_grid/SellCard01/rebirth");
			Assert.Equal("進化", Text(conf + "/title"));
			Assert.Equal(new[] { "100%", "50%" }, new[] { "SellCard00", "SellCard01" }.Select(c => Text(conf + "/offset_grid/" + c + "/rebirth")));
			// The cost line lists both 101 materials and the price that later takes money from
			// 1500 to 500.
			Assert.Equal("素材: スライム、スライム　お金: 1,000", Text(conf + "/Label_cost"));

			run.Tap(conf + "/btn_left");
			run.Until(() => Text(screen + "/Label_result") == "ホノオ+", "evolved");
			// These values are monster ids, not inventory numbers: 1,101,101,2,1 becomes 3,2,1, so
			// the first 1 became 3, both 101 materials were used up, and the order is kept.
			Assert.Equal(new[] { "3", "2", "1" }, a.Inventory.Values.Select(m => (string)m["inventoryId"]));
			Assert.Equal(500, a.Profile.money);
			// The client's monster table is polled until it holds a 3, which shows the box was
			// read again after the evolution.
			run.Until(() => ISettingGetter<JsonData_LobbyMonster, TrnMonster>.GetAll().Values.Any(m => m.inventoryId == "3"), "box reloaded");

			// the other 1 has no materials left: the server refuses (139000), the old result goes
			run.Until(() => GameObject.Find(screen + "/grid/card_1") == null, "list redrawn");
			run.Tap(screen + "/grid/card_5");
			run.Tap(conf + "/btn_left");
			// DialogText waits for the dialog and joins its title and message with a comma.
			Assert.Equal("進化,進化できませんでした。素材かお金が足りません。(139000)", run.DialogText());
			// The refusal clears the earlier success label instead of leaving it shown.
			Assert.Equal("", Text(screen + "/Label_result"));
			Assert.Equal(new[] { "3", "2", "1" }, a.Inventory.Values.Select(m => (string)m["inventoryId"]));
			// The evolve loader component is removed after a refusal as well.
			run.Until(() => GameObject.Find(screen).GetComponent<LoadJsons_EvolveInventory>() == null, "loader removed");
		}
	}

	[Fact]
	public void EachSubScreenOpensFromTheTabLoadsItsDataAndItsBackButtonReturns()
	{
		UserAccount a;
		using (var run = ToMonster("Sale", out a)) {
			// Sale is already open from ToMonster; its data load is checked through the coin-rate
			// default, whose entry "0" must read 100.
			run.Until(() => ILoadJsonUserDefault<MaxCoinRate>.GetInstance() != null && ILoadJsonUserDefault<MaxCoinRate>.GetInstance().Get("0") != null, "coin rate");
			Assert.Equal(100, ILoadJsonUserDefault<MaxCoinRate>.GetInstance().Get("0").rate);
			foreach (string s in new[] { "Sale", "Hensei", "Kyouka", "Kakusei", "Medal", "Zukan", "RaidHensei" }) {
				// Each later name is opened through Open, and each back button must remove that
				// sub-screen's root before the loop opens the next one.
				if (s != "Sale") Open(run, s);
				run.Tap("Lobby_Monster" + s + "/UILayerNonCamera/btn_back");
				run.Until(() => GameObject.Find("Lobby_Monster" + s) == null, s + " closed");
			}
		}
	}

	[Fact]
	public void LimitBreakRateIsTheFirstMatchingMaterialsRateAndZeroOtherwise()
	{
		// The single row "1" has materials 1, 3 and 3 with rates 100, 50 and 10. Material 3
		// matches slots 2 and 3 and gives 50, the rate of the first match. Material "2", row "2"
		// and an empty row key all give 0.
		ISettingGetter<LitJson.JsonData, MstLimitBreakMaterial>.Set(LitJson.JsonMapper.ToObject(
			"{\"1\":{\"material_inventory_id_1\":\"1\",\"material_inventory_id_2\":\"3\",\"material_inventory_id_3\":\"3\",\"rate_1\":\"100\",\"rate_2\":\"50\",\"rate_3\":\"10\"}}"));
		Assert.Equal(100, UtilityGame.CheckLimitBreakRate("1", "1"));
		Assert.Equal(50, UtilityGame.CheckLimitBreakRate("1", "3"));
		Assert.Equal(0, UtilityGame.CheckLimitBreakRate("1", "2"));
		Assert.Equal(0, UtilityGame.CheckLimitBreakRate("2", "1"));
		Assert.Equal(0, UtilityGame.CheckLimitBreakRate("", "1"));
	}
}
