/*
 * Drives the running game's gacha tab against the in-process server and checks both what the
 * screen shows and what the server's account holds. ToLobby creates the account on the server
 * itself, writes its credentials and a finished tutorial into a fresh save folder, then boots the
 * game and taps through the login bonus and notice. ToGacha puts stones and points on the server
 * profile, waits for the client to read them back, then switches to the gacha tab. Draw confirms a
 * draw and taps OK on every card until the tab returns. The tests compare button labels, the
 * server's API log, the account's stones, points and inventory, and the client's reloaded profile
 * and monster box.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The gacha tab: its pages, draws once and many, a refusal, the prize list.</summary>
public class GachaTests
{
	const string Menu = "Lobby_Gasha/UILayerNonCamera/gacha_top/gacha_top_menu";

	/// <summary>A player past the tutorial (account, made ready by setup, and save made beforehand) in the lobby.</summary>
	internal static GameRun ToLobby(out GameServer.UserAccount account, Action<GameServer.UserAccount> setup = null)
	{
		var server = new GameServer.Server(Application.dataPath);
		// A random user name gives every run its own account on the server.
		account = server.State.Create("gm-" + Guid.NewGuid().ToString("N"), "pw");
		account.Initialized = true;
		if (setup != null) setup(account);
		// The data folder is set before the save is written, so SaveGame stores into the same
		// folder that GameRun then hands to the game.
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = dir;
		var save = new SaveGame("BackGroundFrame", "account");
		save.Store(new LoginCheckparams { gameuser_id = account.GameuserId, app_id = account.AppId, password = account.Password });
		// The save marks the tutorial finished and converted, with its lobby step at EVOLUTION, so
		// the login goes to the lobby and not into the tutorial.
		save.Store(new TutorialLog { isFinish = true, isConvert = true, Step = (int)LobbyTutorialSystem.step.EVOLUTION });
		// GameRun is given this server and folder; it starts the server only if it is not already
		// running.
		var run = new GameRun(dir, server);
		run.TapTitle();
		run.Until("LoginBonus/LoginBonus/btn_ok");
		// Waits for the label to hold text, not just for the OK button to exist, before tapping
		// OK.
		run.Until(() => GameObject.Find("LoginBonus/LoginBonus/Label_message").GetComponent<UILabel>().text != "", "today's prize");
		run.Tap("LoginBonus/LoginBonus/btn_ok");
		run.Until("LoginNotice/LoginNotice/btn_close");
		run.Tap("LoginNotice/LoginNotice/btn_close");
		run.Until("Lobby_Home/home");
		return run;
	}

	static GameRun ToGacha(out GameServer.UserAccount account, int stones = 0, int points = 0)
	{
		var run = ToLobby(out account);
		// The amounts are set on the server profile; Reload makes the client fetch them, and the
		// wait below only passes once the client's stones equal the requested value.
		account.Profile.totalPaidPoint = stones;
		account.Profile.friendPoint = points;
		OwnerProfileManager.Reload();
		run.Until(() => ParameterUserProfile.OwnerProfile != null && ParameterUserProfile.OwnerProfile.totalPaidPoint == stones, "profile");
		// Switches straight to the gacha tab by state type instead of tapping a footer button.
		APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Gasha));
		// The tab counts as ready once the once button exists and the tab's messages are loaded.
		run.Until(() => GameObject.Find(Menu + "/page_right/btn_once") != null && Messages.isLoaded("Lobby_Gasha"), "gacha tab");
		return run;
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	static LLState_Lobby_GachaResult Result()
	{
		// The draw result is an additive state of the background frame; it becomes null when the
		// tab is back, which is how Draw detects the end.
		return LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Lobby_GachaResult>();
	}

	/// <summary>Taps the draw button and yes, then OK on each card shown until the tab is back; the cards' names.</summary>
	static string[] Draw(GameRun run, string button)
	{
		run.Tap(Menu + "/" + button);
		run.Tap("BackGroundFrame/Dialog/window/yes");
		run.Until(() => Result() != null, "result");
		var names = new System.Collections.Generic.List<string>();
		// Gives the GetCard screen's event component, or null while no card screen exists.
		Func<APEvent_GetCard> ok = () => LocationEntityBase<GetCard>.getInstance() == null ? null : LocationEntityBase<GetCard>.getInstance().GetComponentInChildren<APEvent_GetCard>();
		while (true) {
			// Each pass ends either on a shown card or on the result state having gone; a null
			// card then means every card has been acknowledged.
			run.Until(() => ok() != null || Result() == null, "card or gacha tab");
			if (ok() == null) break;
			// The card's name is read from the Label_name sibling under the OK button's parent.
			names.Add(ok().transform.parent.Find("Label_name").GetComponent<UILabel>().text);
			UICamera.Tap(ok().gameObject);
		}
		// page_right is awaited even after a page_left draw, since it only shows that the tab's
		// menu is back.
		run.Until(Menu + "/page_right");
		return names.ToArray();
	}

	[Fact]
	public void TabListsThePagesAndDrawsOnceAndManyTakeStonesAndFillTheBox()
	{
		GameServer.UserAccount a;
		using (var run = ToGacha(out a, 60)) {
			Assert.Contains("GetGachaList", run.Apis);
			Assert.Equal("フレンドガチャ", Text(Menu + "/page_left/Label_name"));
			Assert.Equal("レアガチャ", Text(Menu + "/page_right/Label_name"));
			Assert.Equal("5", Text(Menu + "/page_right/btn_once/Label_once"));
			Assert.Equal("50", Text(Menu + "/page_right/btn_more/Label_more"));

			// 60 stones, 5 per single draw: 55 remain and the box holds one card.
			string[] once = Draw(run, "page_right/btn_once");
			// the tab comes back once its list has been read again, not before
			Assert.Equal(2, run.Apis.Count(n => n == "GetGachaList"));
			Assert.Single(once);
			Assert.Equal(55, a.Profile.totalPaidPoint);
			Assert.Single(a.Inventory);
			// The name on the card screen must equal the master monster name of the one inventory
			// item the server added.
			Assert.Equal(ISettingGetter<LitJson.JsonData, MstMonster>.table((string)a.Inventory.Values.Single()["inventoryId"]).name, once[0]);

			string[] many = Draw(run, "page_right/btn_more");
			Assert.Equal(10, many.Length);
			// The ten-draw costs 50, so 55 - 50 = 5 stones and 1 + 10 = 11 cards on the server.
			Assert.Equal(5, a.Profile.totalPaidPoint);
			Assert.Equal(11, a.Inventory.Count);
			// The server already holds the new values; these waits are for the client's own
			// profile and box to catch up.
			run.Until(() => ParameterUserProfile.OwnerProfile.totalPaidPoint == 5, "stones reloaded");
			run.Until(() => ISettingGetter<JsonData_LobbyMonster, TrnMonster>.GetAll().Count == 11, "box reloaded");
			// the tab reads the gacha list again after each draw
			run.Until(() => run.Apis.Count(n => n == "GetGachaList") == 3, "list reloaded");
		}
	}

	[Fact]
	public void DrawWithTooFewStonesIsRefusedWithItsDialogAndPointsDrawWhatTheyPayFor()
	{
		GameServer.UserAccount a;
		// 4 stones is one short of the 5 a single rare draw costs; 250 friend points are for the
		// friend gacha below.
		using (var run = ToGacha(out a, 4, 250)) {
			run.Tap(Menu + "/page_right/btn_once");
			run.Tap("BackGroundFrame/Dialog/window/yes");
			run.Until(() => DialogController.IsActiveDialog && Text("BackGroundFrame/Dialog/window/message") == "石かポイントが足りません。", "refusal");
			// The refused draw changes nothing on the server.
			Assert.Equal(4, a.Profile.totalPaidPoint);
			Assert.Empty(a.Inventory);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			Assert.False(DialogController.IsActiveDialog);

			// InventoryMax is static on the server, so it is restored in finally to keep a failed
			// assertion here from affecting later tests.
			GameServer.GachaApis.InventoryMax = 0;
			try {
				run.Tap(Menu + "/page_left/btn_once");
				run.Tap("BackGroundFrame/Dialog/window/yes");
				run.Until(() => DialogController.IsActiveDialog && Text("BackGroundFrame/Dialog/window/message") == "ボックスが一杯です。", "box full");
				run.Tap("BackGroundFrame/Dialog/window/submit");
				// A draw refused for a full box takes no points.
				Assert.Equal(250, a.Profile.friendPoint);
			} finally {
				GameServer.GachaApis.InventoryMax = 100;
			}

			// 10 draws at 100 points each: the dialog and the server take what 250 points pay for
			run.Tap(Menu + "/page_left/btn_more");
			// 250 points at 100 each pay for 2 draws (200), so the dialog offers 2 instead of 10;
			// no cancels it and Draw opens it again.
			Assert.Contains("200で2回", Text("BackGroundFrame/Dialog/window/message"));
			run.Tap("BackGroundFrame/Dialog/window/no");
			Assert.Equal(2, Draw(run, "page_left/btn_more").Length);
			// 250 - 200 = 50 points remain.
			Assert.Equal(50, a.Profile.friendPoint);
		}
	}

	[Fact]
	public void DetailListsTheRaritiesRatesAndMonstersOfTheGacha()
	{
		GameServer.UserAccount a;
		using (var run = ToGacha(out a)) {
			run.Tap(Menu + "/page_right/btn_detail");
			string detail = Menu + "/gacha_detail(Clone)";
			// Waiting for row 3 means at least four monster rows are listed.
			run.Until(() => GameObject.Find(detail + "/scroll_view/grid/3") != null, "prize list");
			Assert.Contains("GetGachaPrizeList", run.Apis);
			Assert.Equal("レアガチャ 排出一覧", Text(detail + "/Label_title"));
			// rarity 5, 4, 3 of ratios 5, 15, 80
			Assert.Equal(new[] { "5.00%", "15.00%", "80.00%" }, Enumerable.Range(0, 3).Select(i => Text(detail + "/scroll_view/grid_probability/" + i + "/Label_probability").Replace(" ", "")));
			Assert.Equal("ドラゴン", Text(detail + "/scroll_view/grid/0/Label_name"));
			run.Tap(detail + "/btn_close");
			run.Until(() => GameObject.Find(detail) == null, "closed");
		}
	}

	[Fact]
	public void SideButtonsShowTheirDialogsAndTheStoneShopOpensThePurchase()
	{
		GameServer.UserAccount a;
		using (var run = ToGacha(out a)) {
			// The left page's info, the box button and the right page's info each open a dialog;
			// the last one's yes leads to the purchase state.
			run.Tap(Menu + "/page_left/btn_info");
			Assert.Equal("フレンドポイント", Text("BackGroundFrame/Dialog/window/title"));
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Tap(Menu + "/btn_box");
			Assert.Equal("ボックス", Text("BackGroundFrame/Dialog/window/title"));
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Tap(Menu + "/page_right/btn_info");
			run.Tap("BackGroundFrame/Dialog/window/yes");
			run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_Purchase>() != null, "purchase");
		}
	}
}
