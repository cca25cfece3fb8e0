/*
 * Tests of the lobby screens run through the real boot, with the server holding the player's data.
 * This ToLobby starts a new player, lets the game reach the tutorial, finishes it through Account,
 * moves the saved tutorial step on, and logs in again. Relogin sends the frame back to the title
 * and waits until the lobby has fully loaded. State and ActiveStates read the background frame's
 * additive states, so a test can check which tab or sub-screen exists and which is shown. The
 * tests change server data directly, then check badges, mission progress, banners, tab switches,
 * the back key, the notice and web pages, and the restart dialog that a changed bundle list
 * triggers.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lobby: home, tabs, back key, notice and web pages, the bundle check; and the rules they rest on.</summary>
public class LobbyTests
{

	/// <summary>A player past the tutorial (server on the given assets) goes back to the title, logs in again and reaches the lobby.</summary>
	static GameRun ToLobby(string assets = null)
	{
		// With an assets path the server runs on that folder; without one GameRun makes its
		// default server.
		var run = new GameRun(null, assets != null ? new GameServer.Server(assets) : null);
		run.TapTitle();
		// A new account always reaches the tutorial first.
		run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_Tutorial, "tutorial");
		Account.FinishTutorial();
		var save = new SaveGame("BackGroundFrame", LoaderSetting.instance.SAVEGAME_ACCOUNT);
		// The saved log is read, changed and stored back, so only its step changes and its other
		// fields stay as the game wrote them.
		TutorialLog log = save.Read<TutorialLog>();
		log.Step = (int)LobbyTutorialSystem.step.EVOLUTION;
		save.Store(log);
		Relogin(run);
		return run;
	}

	/// <summary>Back to the title and in again, up to the loaded lobby (through the login bonus if there is one).</summary>
	static void Relogin(GameRun run)
	{
		// Setting next_state sends the frame back to the boot frame, where the title is shown
		// again.
		BackGroundFrame.next_state = new LLState_BootFrame(true);
		run.TapTitle();
		Func<bool> prize = () => GameObject.Find("LoginBonus/LoginBonus/Label_message") != null && GameObject.Find("LoginBonus/LoginBonus/Label_message").GetComponent<UILabel>().text != "";
		// Either screen can come first, because the bonus only appears on the first login of a
		// day.
		run.Until(() => GameObject.Find("Lobby_Home/home") != null || prize(), "today's prize or the lobby");
		if (prize()) {
			run.Tap("LoginBonus/LoginBonus/btn_ok");
		}
		// Being in LLState_Lobby is not enough; the lobby's progress must be finished and no load
		// running before tests tap anything.
		run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_Lobby && LLState_Lobby.isProgressFinishAll() && !LoadBase.isLoading(), "lobby loaded");
	}

	static T State<T>() where T : class
	{
		return LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<T>();
	}

	static Type[] ActiveStates()
	{
		// Lists only the shown additive states, in collection order; tests compare with a
		// one-element array to require that exactly the chosen screen is active.
		return LocationEntityBase<BackGroundFrame>.getInstance().additive_state_collect.Where(s => s.isActive()).Select(s => s.GetType()).ToArray();
	}

	static void CloseNotice(GameRun run)
	{
		TapClose(run, "LoginNotice/LoginNotice/btn_close");
		run.Until(() => State<LLState_LoginNotice>() == null, "notice closed");
	}

	/// <summary>Taps a close button once its screen has wired it (when the screen has loaded).</summary>
	static void TapClose(GameRun run, string path)
	{
		// The listener only exists once the screen has wired the button, and no stream load may be
		// running, so the tap is not lost.
		run.Until(() => GameObject.Find(path) != null && GameObject.Find(path).GetComponent<UIEventListener>() != null && !LoadStreamAccessManager.isLoading(), "close button of " + path);
		run.Tap(path);
	}

	/// <summary>The web view of the page object once it has one.</summary>
	static WebViewObject Page(GameRun run, string path)
	{
		run.Until(() => GameObject.Find(path) != null && GameObject.Find(path).GetComponent<WebViewObject>() != null, "web view at " + path);
		return GameObject.Find(path).GetComponent<WebViewObject>();
	}

	static string InfoLine()
	{
		// The true argument lets the search include inactive children.
		return GameObject.Find("Lobby/information").GetComponentInChildren<UILabel>(true).text;
	}

	static bool Badge(string button)
	{
		// GameObject.Find finds only active objects, so a hidden badge counts as absent.
		return GameObject.Find("Lobby_Home/home/" + button + "/badge") != null;
	}

	[Fact]
	public void HomeBadgesShowPresentsMissionsDoneAndFriendRequestsUntilAcceptedAndATakenCardReachesTheBox()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			// The new account starts with presents waiting and with no mission done and no friend
			// request.
			Assert.True(Badge("btn_giftbox"));
			Assert.False(Badge("btn_mission"));
			Assert.False(Badge("btn_friend"));

			// on the server: a quest cleared and a friend request; the profile each present brings shows them
			var a = run.Server.State.Accounts.Single();
			var other = run.Server.State.Create("friend", "pw");
			// Both changes are made while holding the server state's Gate lock.
			lock (run.Server.State.Gate) {
				GameServer.QuestApis.Of(a).Cleared.Add(GameServer.QuestApis.Key(1, 1, 1));
				GameServer.FriendApis.Of(a).Requests.Add(other.GameuserId);
			}
			run.Tap("Lobby_Home/home/btn_giftbox");
			const string grid = "Lobby_PresentBox/UILayerNonCamera/PresentBox/scroll_view/grid/";
			// Presents are taken from item_0001 down to item_0000, and each is awaited until it
			// has left the list.
			foreach (string item in new[] { "item_0001", "item_0000" }) {
				run.Until(grid + item);
				run.Tap(grid + item);
				run.Until(() => GameObject.Find(grid + item) == null, "present taken");
			}
			Input.Press(KeyCode.Escape);
			run.Until("Lobby_Home/home");
			Assert.False(Badge("btn_giftbox"));
			Assert.True(Badge("btn_mission"));
			Assert.True(Badge("btn_friend"));
			// The taken card, inventoryId 1, must reach the client's list of owned monsters.
			run.Until(() => ISettingGetter<JsonData_LobbyMonster, TrnMonster>.GetAll().Values.Any(m => m.inventoryId == "1"), "the card among the owned monsters");

			// the request accepted in the Friend tab: home's badge goes without a new login
			string accept = "Lobby_FriendNotice/UILayerNonCamera/grid/item_" + other.GameuserId + "/btn_accept";
			FriendsOtherTests.OpenFriend(run, "btn_notice", accept);
			run.Tap(accept);
			run.DialogText();
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Tap("Lobby/footer/btn_home");
			// Home reads the friend badge again when the tab is shown, without a new login.
			run.Until(() => GameObject.Find("Lobby_Home/home") != null && !Badge("btn_friend"), "the friend badge gone");
		}
	}

	[Fact]
	public void MissionListShowsTheProgressTheServerCountsAndTheBackKeyGivesHomesLine()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			var a = run.Server.State.Accounts.Single();
			lock (run.Server.State.Gate) {
				// One quest cleared is exactly what item_1 below counts, hence 1/1.
				GameServer.QuestApis.Of(a).Cleared.Add(GameServer.QuestApis.Key(1, 1, 1));
			}
			run.Tap("Lobby_Home/home/btn_mission");
			const string list = "Lobby_MissionList/UILayerNonCamera/grid/";
			run.Until(list + "item_2");
			Assert.Equal("クエストを1回クリア", GameObject.Find(list + "item_1/Label_name").GetComponent<UILabel>().text);
			Assert.Equal("1/1", GameObject.Find(list + "item_1/Label_progress").GetComponent<UILabel>().text);
			// item_2 counts the cards the server holds, out of 5.
			Assert.Equal(a.Inventory.Count + "/5", GameObject.Find(list + "item_2/Label_progress").GetComponent<UILabel>().text);
			Assert.Equal("ミッションを確認しよう", InfoLine());
			Input.Press(KeyCode.Escape);
			run.Until("Lobby_Home/home");
			// The information line follows the shown tab, so after the back key it shows home's
			// text.
			Assert.Equal("ホーム", InfoLine());
		}
	}

	[Fact]
	public void HomeShowsTheServersBannersAndRaidBannerAndABannerOpensItsPage()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			// Both banner APIs are called while the lobby loads.
			Assert.Contains("GetBannerInfoData", run.Apis);
			Assert.Contains("GetRaidBattleBanner", run.Apis);
			run.Until("Lobby_Home/raidbanner/banner");
			Assert.Equal("raid_banner_home", GameObject.Find("Lobby_Home/raidbanner/banner").GetComponent<UISprite>().spriteName);
			Assert.Equal("banner_gacha_1", GameObject.Find("Lobby_Home/banner/banner").GetComponent<UISprite>().spriteName);
			// arrow_l moves from the first banner, banner_gacha_1, to banner_info.
			run.Tap("Lobby_Home/banner/arrow_l");
			Assert.Equal("banner_info", GameObject.Find("Lobby_Home/banner/banner").GetComponent<UISprite>().spriteName);
			run.Tap("Lobby_Home/banner/banner");
			// A tapped banner opens its page on the server's data path, recorded as the last
			// opened URL.
			Assert.Equal(run.Server.BaseUrl + "/data/info.html", Application.openedURLs.Last());
		}
	}

	[Fact]
	public void FooterAndHomeButtonsSwitchTabsAndOnlyTheChosenTabStaysShown()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			run.Tap("Lobby/footer/btn_quest");
			run.Until("Lobby_QuestMode/questmode");
			Assert.Null(GameObject.Find("Lobby_Home/home"));
			// Only the quest tab is active; home's objects are gone from the scene.
			Assert.Equal(new[] { typeof(LLState_Lobby_QuestMode) }, ActiveStates());

			run.Tap("Lobby/footer/btn_home");
			run.Until("Lobby_Home/home");
			run.Tap("Lobby_Home/menu/btn_raid");
			run.Until("Lobby_RaidBattle/raidbattle");
			Assert.Equal(new[] { typeof(LLState_Lobby_RaidBattle) }, ActiveStates());
			Assert.Equal("大乱闘に参加しよう", InfoLine());
			// Home's state still exists while another tab is shown.
			Assert.NotNull(State<LLState_Lobby_Home>());

			// back to home by the tab's own button: the raid tab stays loaded, hidden
			run.Tap("Lobby_RaidBattle/raidbattle/btn_back");
			run.Until("Lobby_Home/home");
			Assert.Equal(new[] { typeof(LLState_Lobby_Home) }, ActiveStates());
			Assert.False(State<LLState_Lobby_RaidBattle>().isActive());
		}
	}

	[Fact]
	public void ASubScreenOpensAfterItsTabAndLeavingForAnotherTabClosesIt()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			run.Tap("Lobby_Home/menu/btn_community");
			run.Until("Lobby_Lobi/lobi");
			Assert.Equal(new[] { typeof(LLState_Lobby_Lobi) }, ActiveStates());
			// The community screen opens after its Other tab, whose state exists although only
			// Lobi is active.
			Assert.NotNull(State<LLState_Lobby_Other>());
			run.Tap("Lobby_Lobi/lobi/btn_rec");
			// The rec button hands recList to the community bridge.
			Assert.Equal("recList", CommunityBridge.opened.Last());

			run.Tap("Lobby/footer/btn_quest");
			run.Until("Lobby_QuestMode/questmode");
			// Switching to another footer tab removes the sub-screen's state, not only hides it.
			run.Until(() => State<LLState_Lobby_Lobi>() == null, "Lobi closed");
			Assert.Equal(new[] { typeof(LLState_Lobby_QuestMode) }, ActiveStates());

			// a second sub-screen asked for while the first still waits for its tab replaces it, and the loading ends
			APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_MonsterCardBox));
			APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_FriendList));
			run.Until(() => State<LLState_Lobby_FriendList>() != null, "friend list");
			run.Until(() => !LoadBase.isLoading(), "loading ended");
			// The first requested sub-screen is never created.
			Assert.Null(State<LLState_Lobby_MonsterCardBox>());
		}
	}

	[Fact]
	public void BackKeyClosesTheOpenSubScreen()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			run.Tap("Lobby_Home/menu/btn_community");
			run.Until("Lobby_Lobi/lobi");
			Input.Press(KeyCode.Escape);
			run.Until("Lobby_Home/home");
			// The back key both shows home and removes the Lobi state.
			run.Until(() => State<LLState_Lobby_Lobi>() == null, "Lobi closed");
			Assert.Equal(new[] { typeof(LLState_Lobby_Home) }, ActiveStates());
		}
	}

	[Fact]
	public void NoticeOpensOnTheFirstLoginOfTheDayAndFromItsButton()
	{
		using (var run = ToLobby()) {
			// The first login of the day shows the notice page at the server's notice.html.
			Assert.Equal(run.Server.BaseUrl + "/data/notice.html", Page(run, "LoginNotice/LoginNotice/page").url);
			CloseNotice(run);

			// the same day again: straight to the home tab
			Relogin(run);
			// A second login on the same day goes to home with no additive state pending and no
			// notice state.
			run.Until(() => BackGroundFrame.additive_state == null && State<LLState_LoginNotice>() == null, "no notice");
			Assert.Null(LocationEntityBase<LoginNotice>.getInstance());

			// its home button opens it any time; a page message changes the screen and closes it
			run.Tap("Lobby_Home/menu/btn_telegram");
			// The page message is split by commas: the action, the target state, and a group id,
			// which must reach APEvent_Lobby_Gasha's static m_groupId.
			Page(run, "LoginNotice/LoginNotice/page").callback("ChangeStateGacha,LLState_Lobby_Gasha,3");
			Assert.Equal(3, typeof(LLState_Lobby).Assembly.GetType("APEvent_Lobby_Gasha").GetField("m_groupId").GetValue(null));
			run.Until(() => State<LLState_LoginNotice>() == null, "notice closed");
			run.Until(() => State<LLState_Lobby_Gasha>() != null && State<LLState_Lobby_Gasha>().isActive(), "gacha tab");

			// the next day: shown again
			PlayerPrefs.SetString("LLState_LoginNotice.shown", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
			Relogin(run);
			Page(run, "LoginNotice/LoginNotice/page");
		}
	}

	[Fact]
	public void InquiryAndHelpPagesOpenTheServersPagesInTheWebView()
	{
		using (var run = ToLobby()) {
			CloseNotice(run);
			run.Tap("Lobby_Home/home/btn_other");
			run.Until("Lobby_Other/UILayerNonCamera/btn_inquiry");
			run.Tap("Lobby_Other/UILayerNonCamera/btn_inquiry");
			var page = Page(run, "Inquiry/Inquiry/page");
			Assert.Equal(run.Server.BaseUrl + "/data/inquiry.html", page.url);
			// The inquiry page must be visible, not only loaded.
			Assert.True(page.visibility);
			TapClose(run, "Inquiry/Inquiry/btn_close");
			run.Until(() => State<LLState_Inquiry>() == null, "inquiry closed");

			// Only the page name is given; it opens that name's html under the server's data path.
			APEvent_Lobby_ChildBase.SetOpenUrlWebView("help_limitbreak");
			run.Until(() => LocationEntityBase<OpenWebView>.getInstance() != null && LocationEntityBase<OpenWebView>.getInstance().GetComponent<WebViewObject>() != null, "web view");
			Assert.Equal(run.Server.BaseUrl + "/data/help_limitbreak.html", LocationEntityBase<OpenWebView>.getInstance().GetComponent<WebViewObject>().url);
			Input.Press(KeyCode.Escape);
			run.Until(() => State<LLState_OpenWebView>() == null, "web view closed by the back key");
		}
	}

	[Fact]
	public void ChangedBundlesOnTheServerOfferTheRestartDialog()
	{
		// The assets are copied to a temporary folder so the bundle list can be edited without
		// changing the game's own data.
		string root = Path.Combine(Path.GetTempPath(), "lobby-assets-" + Guid.NewGuid().ToString("N"));
		foreach (string f in Directory.GetFiles(Application.dataPath, "*", SearchOption.AllDirectories)) {
			string to = Path.Combine(root, Path.GetRelativePath(Application.dataPath, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		using (var run = ToLobby(root)) {
			CloseNotice(run);
			// A one-second interval lets the bundle check run again soon after the resume below.
			LoaderSetting.instance.ASSETBUNDLE_CHECK_INTERVALTIME = 1f;
			string list = Path.Combine(root, "Data", "AssetBundleList.xml");
			// Raising Lobby's version from 1 to 2 is the change the check should notice.
			File.WriteAllText(list, File.ReadAllText(list).Replace("value=\"Lobby\" version=\"1\"", "value=\"Lobby\" version=\"2\""));
			// a resume starts the check again
			EngineLoop.SendApplicationPause(true);
			EngineLoop.SendApplicationPause(false);
			run.Until(() => DialogController.IsActiveDialog, "restart dialog");
			Assert.Equal("新しいデータがあります。タイトルに戻ります。", GameObject.Find("BackGroundFrame/Dialog/window/message").GetComponent<UILabel>().text);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			// Confirming the dialog returns the frame to the boot frame.
			run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_BootFrame, "back to the boot frame");
		}
		Directory.Delete(root, true);
	}
}
