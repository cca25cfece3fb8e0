/*
 * Runs the stone purchase, its history, the medal exchange, a failed shop load and the present box
 * against the test server, starting from a lobby reached by LobbyRun.Open. LobbyRun also holds
 * extension helpers used by the other test classes: ServerAccount finds the server account for the
 * client's gameuser id, DialogText waits for a dialog and returns its title and message joined by
 * a comma, and Label reads a label by path. The purchase test sets the paid stone count on both
 * the server profile and the client's OwnerProfile so the two start from the same number.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A player in the lobby: a new account whose tutorial is ended, logged in again.</summary>
static class LobbyRun
{
	public static GameRun Open()
	{
		var run = new GameRun();
		run.TapTitle();
		run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_Tutorial, "tutorial");
		// Unlike QuestTests' route, the saved log is not rewritten, and LoginCheck as the next
		// state leads to the login bonus without a second title tap.
		Account.ForceEndTutorial();
		BackGroundFrame.next_state = new LLState_LoginCheck();
		run.Until("LoginBonus/LoginBonus/btn_ok");
		run.Tap("LoginBonus/LoginBonus/btn_ok");
		// the lobby has opened when the day's notice shows; closed, Home is left
		run.Until("LoginNotice/LoginNotice/btn_close");
		run.Tap("LoginNotice/LoginNotice/btn_close");
		run.Until("Lobby_Home/home/btn_giftbox");
		return run;
	}

	public static GameServer.UserAccount ServerAccount(this GameRun run)
	{
		// Throws unless exactly one server account has the client's gameuser id.
		return run.Server.State.Accounts.Single(a => a.GameuserId == global::Account.Param.gameuser_id);
	}

	public static string DialogText(this GameRun run)
	{
		run.Until(() => DialogController.IsActiveDialog, "dialog");
		// A purchase failure, for example, reads "購入失敗," followed by its message, so tests can use
		// StartsWith on the title part.
		return GameObject.Find("BackGroundFrame/Dialog/window/title").GetComponent<UILabel>().text + "," + GameObject.Find("BackGroundFrame/Dialog/window/message").GetComponent<UILabel>().text;
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}
}

/// <summary>Buying stones (every check of Purchase in force, billing unpaid unless the test pays) and the present box.</summary>
public class ShopTests
{
	/// <summary>Shop tab → stone purchase → age → the product list.</summary>
	static void OpenProducts(GameRun run, string age)
	{
		run.Tap("Lobby/footer/btn_shop");
		run.Until("Lobby_Shop/UILayerNonCamera/btn_purchase");
		run.Tap("Lobby_Shop/UILayerNonCamera/btn_purchase");
		run.Until("PurchaseConfirmAge/UILayerNonCamera/" + age);
		run.Tap("PurchaseConfirmAge/UILayerNonCamera/" + age);
		// Waiting on item_3 means the later rows, up to the 9800 yen product this file buys, are
		// in the grid.
		run.Until("PurchaseSelectProduct/UILayerNonCamera/purchase_select/grid/item_3");
	}

	static void Buy(GameRun run, int item)
	{
		run.Tap("PurchaseSelectProduct/UILayerNonCamera/purchase_select/grid/item_" + item);
	}

	[Fact]
	public void PurchaseIsRefusedByTheStoneCapAndTheAgeLimitAndEndsUnpaidWithoutCredit()
	{
		using (var run = LobbyRun.Open()) {
			var profile = run.ServerAccount().Profile;
			// the cap (999): 500 held + 600 bought
			profile.totalPaidPoint = 500;
			// Both copies are set to 500, so the list shows 500 and 500 + 600 passes the 999 cap.
			ParameterUserProfile.OwnerProfile.totalPaidPoint = 500;
			OpenProducts(run, "over20");
			Assert.Equal("500", LobbyRun.Label("PurchaseSelectProduct/UILayerNonCamera/purchase_select/Label_paidPoint"));
			Buy(run, 3);
			Assert.StartsWith("購入できません,所持できる激鬥玉の上限", run.DialogText());
			run.Tap("BackGroundFrame/Dialog/window/submit");

			// under 16 (no stones held now): 9800 yen is past the month's 5000
			run.Tap("PurchaseSelectProduct/UILayerNonCamera/btn_back");
			// The chained assignment zeroes both copies, so the under-16 refusal comes from the
			// monthly limit and not from the cap.
			profile.totalPaidPoint = ParameterUserProfile.OwnerProfile.totalPaidPoint = 0;
			OpenProducts(run, "under16");
			Buy(run, 3);
			Assert.Equal("購入できません,今月の購入の上限を超えます。(今月の購入額 0円)", run.DialogText());
			run.Tap("BackGroundFrame/Dialog/window/submit");

			// billing answers unpaid: the game's own failure dialog, nothing sent, nothing credited
			Buy(run, 0);
			// Item 0 is 6 stones for 120 yen, under both limits, so it reaches billing.
			Assert.Equal("購入確認,激鬥玉 6個を120円で購入しますか？", run.DialogText());
			run.Tap("BackGroundFrame/Dialog/window/yes");
			Assert.Equal("購入失敗,購入できませんでした。(50000)", run.DialogText());
			// Apis lists the API names the client called; PaymentGoogle is absent, so no receipt
			// reached the server.
			Assert.DoesNotContain("PaymentGoogle", run.Apis);
			Assert.Equal(0, profile.totalPaidPoint);
			Assert.Equal(0, profile.periodPaymentPrice);
			Assert.Equal(0, ParameterUserProfile.OwnerProfile.totalPaidPoint);
			// IsProcessing is false, so the payment flow has released itself after the failure.
			Assert.False(LocationEntityBase<Purchase>.getInstance().GetComponent<PaymentControll>().IsProcessing);
		}
	}

	[Fact]
	public void PaidPurchaseIsCreditedByTheServersAnswer()
	{
		using (var run = LobbyRun.Open()) {
			OpenProducts(run, "over16");
			// Makes the next billing call succeed; without it, billing answers unpaid as in the
			// previous test.
			InAppPurchaseManager.GetInstance().PayNextForTest();
			Buy(run, 1);
			run.DialogText();
			run.Tap("BackGroundFrame/Dialog/window/yes");
			run.Until(() => run.Apis.Contains("PaymentGoogle") && DialogController.IsActiveDialog, "receipt checked");
			Assert.Equal("購入完了,激鬥玉を30個受け取りました。", run.DialogText());
			var profile = run.ServerAccount().Profile;
			Assert.Equal(30, profile.totalPaidPoint);
			// Item 1's price of 600 is counted into the period total on the server and in
			// Purchase.PeriodPaymentPrice.
			Assert.Equal(600, profile.periodPaymentPrice);
			Assert.Equal(30, ParameterUserProfile.OwnerProfile.totalPaidPoint);
			Assert.Equal(600, Purchase.PeriodPaymentPrice);
			// the product list hears of the new count (Purchase.SetNotification)
			Assert.Equal("30", LobbyRun.Label("PurchaseSelectProduct/UILayerNonCamera/purchase_select/Label_paidPoint"));
			run.Tap("BackGroundFrame/Dialog/window/submit");

			// back in the shop, the purchase is closed; its history shows the purchase
			run.Tap("PurchaseSelectProduct/UILayerNonCamera/btn_back");
			// Backing out of the product list ends the Purchase location, so the history is
			// reached from a new purchase screen.
			run.Until(() => LocationEntityBase<Purchase>.getInstance() == null, "purchase closed");
			run.Tap("Lobby_Shop/UILayerNonCamera/btn_purchase");
			run.Until("PurchaseConfirmAge/UILayerNonCamera/btn_history");
			run.Tap("PurchaseConfirmAge/UILayerNonCamera/btn_history");
			run.Until("PurchaseHistory/UILayerNonCamera/grid/item_0");
			Assert.Equal("激鬥玉 30個", LobbyRun.Label("PurchaseHistory/UILayerNonCamera/grid/item_0/Label_name"));

			// the shop's menu; the medal exchange, whose back key returns to the shop
			run.Tap("Lobby/footer/btn_shop");
			// Tapping the footer's shop button also closes the history.
			run.Until(() => LocationEntityBase<PurchaseHistory>.getInstance() == null, "history closed with the purchase");
			Assert.Equal("スタミナ回復", LobbyRun.Label("Lobby_Shop/UILayerNonCamera/shop_menu/item_1/Label_name"));
			run.Tap("Lobby_Shop/UILayerNonCamera/btn_medal");
			run.Until("Lobby_MedalExchange/UILayerNonCamera/grid/item_2");
			Assert.Equal("ホノオ", LobbyRun.Label("Lobby_MedalExchange/UILayerNonCamera/grid/item_1/Label_name"));
			Assert.Equal("10", LobbyRun.Label("Lobby_MedalExchange/UILayerNonCamera/grid/item_1/Label_medal"));
			// Escape acts as the back key and returns from the medal exchange to the shop.
			Input.Press(KeyCode.Escape);
			run.Until("Lobby_Shop/UILayerNonCamera/btn_medal");
			Assert.Null(GameObject.Find("Lobby_MedalExchange/UILayerNonCamera"));
		}
	}

	[Fact]
	public void AShopFileWithNoAnswerShowsTheErrorScreenWhoseRetryLoadsItAndOpensTheShop()
	{
		using (var run = LobbyRun.Open()) {
			// The ports are kept so the server restarts on the same ports the client already uses.
			int port = run.Server.HttpPort, wsPort = run.Server.WsPort;
			run.Server.Stop();
			run.Tap("Lobby/footer/btn_shop");
			Assert.Equal("エラー,データを読み込めませんでした。(0 LobbyShopSetting.json)", run.DialogText());
			// Runs one second of frames with a condition that is never true, so any late shop
			// setup has had time to happen before the shop's absence is checked.
			EngineLoop.RunUntil(() => false, 1f);
			Assert.Null(GameObject.Find("Lobby_Shop/UILayerNonCamera/btn_purchase"));

			run.Server.Start(port, wsPort);
			// The dialog's yes retries the load, which the restarted server now answers.
			run.Tap("BackGroundFrame/Dialog/window/yes");
			run.Until("Lobby_Shop/UILayerNonCamera/shop_menu/item_1");
			Assert.False(DialogController.IsActiveDialog);
			Assert.Equal("スタミナ回復", LobbyRun.Label("Lobby_Shop/UILayerNonCamera/shop_menu/item_1/Label_name"));
			run.Tap("Lobby_Shop/UILayerNonCamera/btn_Law");
			run.Until(() => LocationEntityBase<OpenWebView>.getInstance() != null && LocationEntityBase<OpenWebView>.getInstance().GetComponent<WebViewObject>() != null, "the law page");
		}
	}

	[Fact]
	public void ReceivingAPresentCreditsWhatTheServerSays()
	{
		using (var run = LobbyRun.Open()) {
			run.Tap("Lobby_Home/home/btn_giftbox");
			const string item = "Lobby_PresentBox/UILayerNonCamera/PresentBox/scroll_view/grid/item_0000";
			run.Until(item);
			Assert.Equal("激鬥玉", LobbyRun.Label(item + "/Label_name"));
			Assert.Equal("5", LobbyRun.Label(item + "/Label_num"));
			// Receipt is triggered by calling the list item's handler directly rather than by
			// tapping.
			GameObject.Find(item).GetComponent<PresentListItem>().OnReceiptPresent();
			run.Until(() => GameObject.Find(item) == null, "present taken");
			Assert.Equal(5, run.ServerAccount().Profile.totalPaidPoint);
			Assert.Equal(5, ParameterUserProfile.OwnerProfile.totalPaidPoint);
			// One present remains in the server's list, and item_0001 is still on screen after
			// item_0000 is gone.
			Assert.Single(GameServer.ShopApis.Of(new GameServer.ApiRequest { Server = run.Server, Account = run.ServerAccount() }).Presents);
			Assert.NotNull(GameObject.Find("Lobby_PresentBox/UILayerNonCamera/PresentBox/scroll_view/grid/item_0001"));
		}
	}
}
