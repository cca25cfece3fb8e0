/*
 * Drives the lobby's Friend and Other screens and the boot menu's viewers by tapping object paths
 * and typing into inputs. Each test then checks the dialog text, the screen's labels and the
 * server's own records. Each step waits with Until for the next screen's object before acting,
 * because screens appear over later frames. Players, logins, friend requests and cleared quests
 * are set up by writing to the server's state or dispatching its API directly, so the UI under
 * test meets them as if another game had caused them. The Input and Dismiss helpers are shared by
 * the tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Friend tab's search, requests and list, the Other menu (nickname, serial code, transfer ID) and the boot menu's viewers.</summary>
public class FriendsOtherTests
{
	/// <summary>
	/// Sets UIInput.value directly rather than sending key events. GameObject.Find returns null for
	/// a missing path, so a wrong path fails here with a NullReferenceException.
	/// </summary>
	static void Input(string path, string text)
	{
		GameObject.Find(path).GetComponent<UIInput>().value = text;
	}

	/// <summary>
	/// Taps the dialog's submit button, the same path the boot tests use to close a dialog.
	/// </summary>
	static void Dismiss(GameRun run)
	{
		run.Tap("BackGroundFrame/Dialog/window/submit");
	}

	[Fact]
	public void SearchFindsAUserTheServerKnowsAndRefusesAnUnknownId()
	{
		using (var run = LobbyRun.Open()) {
			// The other player exists only in the server's state. The search needs no login for
			// it.
			var other = run.Server.State.Create("other-app", "pw");
			other.Profile.nickname = "ライバル";
			other.Profile.level = 7;
			run.Tap("Lobby_Home/home/btn_friend");
			run.Until("Lobby_Friend/UILayerNonCamera/btn_search");
			run.Tap("Lobby_Friend/UILayerNonCamera/btn_search");
			const string screen = "Lobby_FriendSearch/UILayerNonCamera/";
			run.Until(screen + "btn_search");
			Input(screen + "input_uid", other.GameuserId);
			run.Tap(screen + "btn_search");
			run.Until(screen + "result");
			Assert.Equal("ライバル", LobbyRun.Label(screen + "result/Label_name"));
			Assert.Equal("7", LobbyRun.Label(screen + "result/Label_level"));

			// An id the server does not know gets a refusal dialog, status 150012 on the last
			// search request, and the removal of the earlier result row.
			Input(screen + "input_uid", "999999");
			run.Tap(screen + "btn_search");
			Assert.Equal("検索,ID 999999 のユーザーは見つかりません。", run.DialogText());
			Assert.Equal(150012, run.Server.Requests.Last(r => r.Path == "/api/SearchUserFromUid").DataStatus);
			Assert.Null(GameObject.Find(screen + "result"));
		}
	}

	/// <summary>Home → Friend tab → one of its screens.</summary>
	public static void OpenFriend(GameRun run, string button, string screen)
	{
		// OpenFriend uses the footer's friend button. The request test calls it a second time from
		// the notice screen.
		run.Tap("Lobby/footer/btn_friend");
		run.Until("Lobby_Friend/UILayerNonCamera/" + button);
		run.Tap("Lobby_Friend/UILayerNonCamera/" + button);
		// Callers pass a row or button path here, so OpenFriend returns only after that screen's
		// list has loaded.
		run.Until(screen);
	}

	[Fact]
	public void RequestIsAcceptedFromTheNoticesThenBothListEachOtherAndARowRemovesTheFriend()
	{
		using (var run = LobbyRun.Open()) {
			var me = run.ServerAccount();
			var other = run.Server.State.Create("other-app", "pw");
			other.Profile.nickname = "ライバル";
			// The other account is logged in so that it has the session key that the direct
			// RequestFriend dispatch below needs.
			run.Server.State.Login(other);
			// the other player's game sends the request
			Assert.Equal(0, run.Server.Api.Dispatch(run.Server, "RequestFriend", new Dictionary<string, string> {
				["gameuser_id"] = other.GameuserId, ["session_key"] = other.SessionKey, ["uid"] = me.GameuserId }).DataStatus);

			// Each row is named item_ followed by the requester's GameuserId.
			string row = "Lobby_FriendNotice/UILayerNonCamera/grid/item_" + other.GameuserId + "/";
			OpenFriend(run, "btn_notice", row + "btn_accept");
			Assert.Equal("ライバル", LobbyRun.Label(row + "Label_name"));
			run.Tap(row + "btn_accept");
			Assert.Equal("フレンド申請,ライバル さんとフレンドになりました。", run.DialogText());
			// Accepting records the friendship on the other side as exactly this player, and it
			// empties this player's pending requests.
			Assert.Equal(new[] { me.GameuserId }, GameServer.FriendApis.Of(other).Friends);
			Assert.Empty(GameServer.FriendApis.Of(me).Requests);
			Dismiss(run);
			// The notice count drops to "0" once the accepted request leaves the list.
			Assert.Equal("0", LobbyRun.Label("Lobby_FriendNotice/UILayerNonCamera/Label_count"));

			row = "Lobby_FriendList/UILayerNonCamera/grid/item_" + other.GameuserId + "/";
			OpenFriend(run, "btn_list", row + "btn_release");
			Assert.Equal("ライバル", LobbyRun.Label(row + "Label_name"));
			Assert.Equal("1", LobbyRun.Label("Lobby_FriendList/UILayerNonCamera/Label_count"));
			run.Tap(row + "btn_release");
			Assert.Equal("フレンド解除,ライバル さんとのフレンドを解除しました。", run.DialogText());
			// Releasing the row removes the friendship from both accounts.
			Assert.Empty(GameServer.FriendApis.Of(other).Friends);
			Assert.Empty(GameServer.FriendApis.Of(me).Friends);
		}
	}

	[Fact]
	public void SearchingYourselfAndRequestingTwiceGetTheGamesAnswer()
	{
		using (var run = LobbyRun.Open()) {
			var other = run.Server.State.Create("other-app", "pw");
			other.Profile.nickname = "ライバル";
			const string screen = "Lobby_FriendSearch/UILayerNonCamera/";
			OpenFriend(run, "btn_search", screen + "btn_search");
			// Searching for your own id gives a dialog and no result row.
			Input(screen + "input_uid", Account.Param.gameuser_id);
			run.Tap(screen + "btn_search");
			Assert.Equal("検索,ID " + Account.Param.gameuser_id + " はあなたの ID です。", run.DialogText());
			Assert.Null(GameObject.Find(screen + "result"));
			Dismiss(run);

			Input(screen + "input_uid", other.GameuserId);
			run.Tap(screen + "btn_search");
			run.Until(screen + "result/btn_request");
			run.Tap(screen + "result/btn_request");
			Assert.Equal("フレンド申請,ライバル さんにフレンド申請しました。", run.DialogText());
			Dismiss(run);
			// The request button is still there after the first request. A second tap gets status
			// 150004, and the other player's Requests still holds this player's id only once.
			run.Tap(screen + "result/btn_request");
			Assert.Equal("フレンド申請,ライバル さんには申請済みです。", run.DialogText());
			Assert.Equal(150004, run.Server.Requests.Last(r => r.Path == "/api/RequestFriend").DataStatus);
			Assert.Equal(new[] { Account.Param.gameuser_id }, GameServer.FriendApis.Of(other).Requests);
		}
	}

	[Fact]
	public void NicknameIsChangedAndARefusedOneKeepsTheOldName()
	{
		using (var run = LobbyRun.Open()) {
			run.Tap("Lobby_Home/home/btn_other");
			run.Until("Lobby_Other/UILayerNonCamera/btn_name");
			run.Tap("Lobby_Other/UILayerNonCamera/btn_name");
			const string screen = "Lobby_OtherNameModify/UILayerNonCamera/";
			run.Until(screen + "btn_decide");
			// A five-character name is accepted. The dialog and the name label show it with a
			// suffix, while the server profile and OwnerProfile keep the bare name.
			Input(screen + "input_name", "新しい名前");
			run.Tap(screen + "btn_decide");
			Assert.Equal("ニックネーム変更,新しい名前學園に変更しました。", run.DialogText());
			Assert.Equal("新しい名前", run.ServerAccount().Profile.nickname);
			Assert.Equal("新しい名前", ParameterUserProfile.OwnerProfile.nickname);
			Assert.Equal("新しい名前學園", LobbyRun.Label(screen + "Label_name"));
			Dismiss(run);

			// This fifteen-character name is refused and both stored names stay unchanged. The
			// test does not pin down where the limit lies.
			Input(screen + "input_name", "とてもとてもながいなまえですよ");
			run.Tap(screen + "btn_decide");
			Assert.Equal("ニックネーム変更,名前が長すぎます。", run.DialogText());
			Assert.Equal("新しい名前", run.ServerAccount().Profile.nickname);
			Assert.Equal("新しい名前", ParameterUserProfile.OwnerProfile.nickname);
		}
	}

	[Fact]
	public void SerialCodeIsAcceptedOnceAndAnUnknownOneRefused()
	{
		using (var run = LobbyRun.Open()) {
			run.Tap("Lobby_Home/home/btn_other");
			run.Until("Lobby_Other/UILayerNonCamera/btn_serial");
			run.Tap("Lobby_Other/UILayerNonCamera/btn_serial");
			const string screen = "Lobby_OtherSerial/UILayerNonCamera/";
			run.Until(screen + "btn_send");
			// The serial screen must have campaign id 1 before a code is sent.
			Assert.Equal(1, LocationEntityBase<Lobby_OtherSerial>.getInstance().cp_id);
			// The limit label is filled after the screen appears, so the test waits until its text
			// has the expected ending.
			run.Until(() => LobbyRun.Label(screen + "Label_limit").EndsWith("まで"), "limit shown");
			Input(screen + "input_code", "gbs-0002");
			run.Tap(screen + "btn_send");
			Assert.Equal("シリアルコード,受け付けました。報酬はプレゼントボックスに届きます。", run.DialogText());
			var box = GameServer.ShopApis.Of(new GameServer.ApiRequest { Server = run.Server, Account = run.ServerAccount() }).Presents;
			Assert.Contains(box, p => (string)p["message"] == "シリアルコードの報酬");
			Dismiss(run);

			// The input still holds the accepted code, so this tap resends it and gets the
			// used-code dialog.
			run.Tap(screen + "btn_send");
			Assert.Equal("シリアルコード,使用済みのコードです。", run.DialogText());
			Dismiss(run);
			Input(screen + "input_code", "NO-SUCH");
			run.Tap(screen + "btn_send");
			Assert.Equal("シリアルコード,コードが見つかりません。", run.DialogText());
			// The count is read from the box object that was fetched after the accepted code. The
			// refused codes leave it at three.
			Assert.Equal(3, box.Count);
		}
	}

	[Fact]
	public void TransferIdIsIssuedAndShown()
	{
		using (var run = LobbyRun.Open()) {
			run.Tap("Lobby_Home/home/btn_other");
			run.Until("Lobby_Other/UILayerNonCamera/btn_takeover");
			run.Tap("Lobby_Other/UILayerNonCamera/btn_takeover");
			const string screen = "Lobby_OtherIdUnissued/UILayerNonCamera/";
			run.Until(screen + "btn_issue");
			// The two-character password "ab" is refused with a dialog, and the unissued screen
			// stays open for another try.
			Input(screen + "input_password", "ab");
			run.Tap(screen + "btn_issue");
			Assert.StartsWith("引き継ぎ ID,発行できませんでした。", run.DialogText());
			Dismiss(run);
			Input(screen + "input_password", "secret1");
			run.Tap(screen + "btn_issue");
			run.Until("Lobby_OtherIdResult/UILayerNonCamera/Label_id");
			var rec = GameServer.FriendApis.Of(run.ServerAccount());
			// The server issued a ten-character ID and kept the password exactly as typed.
			Assert.Equal(10, rec.TakeoverId.Length);
			Assert.Equal(rec.TakeoverId, LobbyRun.Label("Lobby_OtherIdResult/UILayerNonCamera/Label_id"));
			Assert.Equal("secret1", rec.TakeoverPassword);

			// the next visit finds it issued
			run.Tap("Lobby_OtherIdResult/UILayerNonCamera/btn_back");
			run.Until("Lobby_Other/UILayerNonCamera/btn_takeover");
			run.Tap("Lobby_Other/UILayerNonCamera/btn_takeover");
			// After going back, the same button leads to the issued screen instead of the unissued
			// one, and that screen shows the same ID.
			run.Until("Lobby_OtherIdIssued/UILayerNonCamera/Label_id");
			Assert.Equal(rec.TakeoverId, LobbyRun.Label("Lobby_OtherIdIssued/UILayerNonCamera/Label_id"));
		}
	}

	[Fact]
	public void StoryReplayListsTheClearedQuestsScenesAndOnePlaysToItsEndBackToTheList()
	{
		using (var run = LobbyRun.Open()) {
			// Marking the quest cleared on the server before opening the list is what makes
			// chapter 1's scenes appear.
			GameServer.QuestApis.Of(run.ServerAccount()).Cleared.Add("01000101");
			run.Tap("Lobby_Home/home/btn_other");
			run.Until("Lobby_Other/UILayerNonCamera/btn_adv");
			run.Tap("Lobby_Other/UILayerNonCamera/btn_adv");
			run.Until("Lobby_OtherAdvSelect/UILayerNonCamera/btn_story");
			run.Tap("Lobby_OtherAdvSelect/UILayerNonCamera/btn_story");
			const string chapters = "Lobby_OtherAdvList/UILayerNonCamera/grid/", scenes = "Lobby_OtherAdvSubList/UILayerNonCamera/grid/";
			run.Until(chapters + "item_2");
			run.Tap(chapters + "item_1");
			run.Until(scenes + "item_101101");
			Assert.Equal("森の入口 激突的開始", LobbyRun.Label(scenes + "item_101001/Label_name"));

			run.Tap(scenes + "item_101101");
			// The label exists before its text is set, so the test waits for it to be non-empty.
			run.Until(() => GameObject.Find("VSequence_UI/UI/window/Label") != null && LobbyRun.Label("VSequence_UI/UI/window/Label") != "", "first line");
			Assert.Equal("森の入口の魔物を追い払った！", LobbyRun.Label("VSequence_UI/UI/window/Label"));
			run.UntilPastScenes(() => LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<LLState_VSequence>() == null, "scene ended");
			// Once the scene has played to its end, it no longer counts as a first-time sequence,
			// and the list is shown again with its row.
			Assert.False(LLState_VSequence.isFirsttimeSequence(101101));
			Assert.NotNull(GameObject.Find(scenes + "item_101101"));

			// chapter 2's quest is not cleared: none of its scenes is listed
			UnityEngine.Input.Press(KeyCode.Escape);
			run.Until(chapters + "item_2");
			run.Tap(chapters + "item_2");
			// The test waits until chapter 1's rows are gone, the grid exists again and no stream
			// is loading. Only then can an absent row mean something.
			run.Until(() => GameObject.Find(scenes + "item_101001") == null && GameObject.Find("Lobby_OtherAdvSubList/UILayerNonCamera/grid") != null && !LoadStreamAccessManager.isLoading(), "chapter 2");
			// Half a second more of frames gives any late row time to appear before the null
			// check.
			EngineLoop.RunUntil(() => false, 0.5f);
			Assert.Null(GameObject.Find(scenes + "item_201001"));
		}
	}

	[Fact]
	public void ViewersOpenFromTheBootMenuAndTheirBackKeyReturnsToBoot()
	{
		using (var run = new GameRun()) {
			// Each entry is "button:Name". The button is btn_ plus the first part, and the
			// viewer's object and its LLState_ state take the second part.
			foreach (string v in new[] { "sound:SoundPlayer", "assetbundle:AssetBundleViewer", "vsequence:VSequenceViewer" }) {
				string[] b = v.Split(':');
				run.Until("BootFrame/debug/btn_" + b[0]);
				run.Tap("BootFrame/debug/btn_" + b[0]);
				run.Until(b[1]);
				Assert.Equal("LLState_" + b[1], LocationEntityBase<BackGroundFrame>.getInstance().state.GetType().Name);
				// Escape must bring back the boot debug menu before the next viewer's button can
				// be tapped.
				UnityEngine.Input.Press(KeyCode.Escape);
				run.Until("BootFrame/debug");
			}
		}
	}
}
