/*
 * Walks a new account through the tutorial in a running client: the name popup, confirming the
 * starting character, the opening story into the first quest, and then the lobby guide after
 * login. ToNameChoice taps the title and waits for the name popup with no character select in
 * front, and TypeName writes straight into the input field. The guide test moves through
 * TutorialWindowController steps with Next. Next records the step and text step as one string
 * before tapping and waits until that string changes, so each call waits for some guide progress.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A new player's tutorial: name, starting character, opening story into the first quest, the lobby guide.</summary>
public class TutorialTests
{
	const string NAME = "Tutorial/UI/DecideName/UI_layout_tutorial_name/popup_window/";
	const string CARD = "Tutorial/UI/DecideCharacter/UI_layout_tutorial_card/";

	static void ToNameChoice(GameRun run)
	{
		run.TapTitle();
		run.Until(() => GameObject.Find(NAME + "field_name/Label_name") != null && GameObject.Find("Tutorial/UI/CharacterSelect") == null, "name choice");
	}

	static void TypeName(string name)
	{
		// Setting value skips typing, so btn_ok sends whatever this string is.
		GameObject.Find(NAME + "field_name").GetComponent<UIInput>().value = name;
	}

	[Fact]
	public void NameIsAcceptedOrRefusedWithTheGamesDialog()
	{
		using (var run = new GameRun()) {
			ToNameChoice(run);
			Assert.Equal("激鬥", GameObject.Find(NAME + "field_name").GetComponent<UIInput>().value);
			Assert.Null(GameObject.Find("Tutorial/UI/DecideCharacter"));

			TypeName("とても長い名前をつけてみました");
			run.Tap(NAME + "btn_ok");
			run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
			// The over-long name reaches the server, which refuses it with 121004, and the popup
			// stays open.
			Assert.Equal(121004, run.Server.Requests.Last(r => r.Path == "/api/ChangeNickName").DataStatus);
			Assert.Equal("名前が長すぎます。", GameObject.Find("BackGroundFrame/Dialog/window/message").GetComponent<UILabel>().text);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Until(() => !DialogController.IsActiveDialog, "dialog closed");
			Assert.NotNull(GameObject.Find(NAME + "btn_ok"));
			Assert.Null(GameObject.Find("Tutorial/UI/CharacterSelect"));

			// an empty field takes the default name
			TypeName("");
			run.Tap(NAME + "btn_ok");
			// chara_21 appearing shows the character select has opened, and the popup's OK is
			// gone.
			run.Until("Tutorial/UI/CharacterSelect/chara_21");
			Assert.Null(GameObject.Find(NAME + "btn_ok"));
			Assert.Equal("激鬥", run.Server.State.Accounts.Single().Profile.nickname);
			Assert.Equal("激鬥", ParameterUserProfile.OwnerProfile.nickname);
		}
	}

	[Fact]
	public void CharacterIsSavedTheOpeningStoryPlaysIntoTheFirstQuestAndItsClearIntoTheLobbyGuide()
	{
		using (var run = new GameRun()) {
			ToNameChoice(run);
			run.Tap(NAME + "btn_ok");
			run.Until("Tutorial/UI/CharacterSelect/chara_31");
			run.Tap("Tutorial/UI/CharacterSelect/chara_31");
			// Tapping a card only selects it: btn_no closes the confirmation without saving, so
			// the card is tapped again.
			Assert.Equal(31, DecideCharacterDialogController.getInstance().mInventoryID);
			run.Tap(CARD + "btn_no");
			Assert.Null(GameObject.Find(CARD + "btn_yes"));
			run.Tap("Tutorial/UI/CharacterSelect/chara_31");
			// The recorded requests are cleared before yes, so InitGame, asserted below, is the
			// first call made by that tap.
			run.Server.ClearRequests();
			run.Tap(CARD + "btn_yes");
			run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_VSequence, "opening story");
			Assert.Equal(31, Account.getTutorial.DecideCharID);
			Assert.Equal(1, Account.getTutorial.Step);
			var a = run.Server.State.Accounts.Single();
			Assert.True(a.Initialized);
			// The server's inventory holds one monster, the chosen 31.
			Assert.Equal("31", (string)a.Inventory.Values.Single()["inventoryId"]);
			run.Until(() => run.Apis.Contains("GetUserData"), "profile read again");
			Assert.Equal("InitGame", run.Apis[0]);

			// the story: pages by touch, the text log, and its end hands over to the first quest
			run.Until(() => GameObject.Find("VSequence_UI/UI/window/Label") != null && GameObject.Find("VSequence_UI/UI/window/Label").GetComponent<UILabel>().text != "", "first page");
			Assert.Equal(LoadJsons_MstTutorial.tutorialIds[0], LocationEntityBase<VSequence>.getInstance().eventid);
			run.Tap("VSequence_UI/UI/touch");
			run.Tap("VSequence_UI/UI/btn_log");
			// After one page turn, the log text splits into two parts on newlines.
			Assert.Equal(2, GameObject.Find("VSequence_UI/UI/log/Label").GetComponent<UILabel>().text.Split('\n').Length);
			run.Tap("VSequence_UI/UI/log/btn_close");
			// Pages are tapped every 0.2 s while the story state lasts and its touch object
			// exists.
			while (LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_VSequence && GameObject.Find("VSequence_UI/UI/touch") != null) {
				run.Tap("VSequence_UI/UI/touch");
				EngineLoop.RunUntil(() => false, 0.2f);
			}
			run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_Quest, "first quest");
			Assert.False(LLState_VSequence.isFirsttimeSequence(LoadJsons_MstTutorial.tutorialIds[0]));
			run.Until(() => Quest.getInstance() != null && Quest.getInstance().questtelegram != null, "quest location");
			Assert.True(Quest.getInstance().IsFirstTutorialStage());

			// the first battle (the chosen character) won: step 2; its clear scene is the last tutorial scene
			run.Until(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "first battle");
			// The first battle's single player is the chosen character, 31.
			Assert.Equal(31, SystemBase<BattleSystem>.Instance.PlList1.Single().InventryId);
			run.TapBattleToResult();
			Assert.Equal((int)LobbyTutorialSystem.step.BREAK, Account.getTutorial.Step);
			Assert.Equal("50", GameObject.Find("QuestResult/ResultPanel/Label_get_exp").GetComponent<UILabel>().text);	// the server answers its end from QuestList
			run.Tap("QuestResult/ResultPanel/btn_next");
			run.Until(() => LocationEntityBase<VSequence>.getInstance() != null && LocationEntityBase<VSequence>.getInstance().eventid == 100, "clear scene");
			// Each pass waits for the touch object before tapping, because the clear scene can be
			// between pages; the loop ends at login check.
			while (!(LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_LoginCheck)) {
				run.Until("VSequence_UI/UI/touch");
				run.Tap("VSequence_UI/UI/touch");
				EngineLoop.RunUntil(() => false, 0.2f);
			}
			Assert.True(Account.getTutorial.isFinish);
			run.Until("LoginBonus/LoginBonus/btn_ok");
			run.Tap("LoginBonus/LoginBonus/btn_ok");
			run.Until(WALL);
			// The lobby tutorial system exists once the guide's wall is shown.
			Assert.NotNull(SystemBase<LobbyTutorialSystem>.Instance);
		}
	}

	const string WALL = "TutorialBattleUI/UI/window/draw/wall", FRAME = "TutorialBattleUI/UI/frame/frame_";

	/// <summary>
	/// Step and text step are joined, so a change in either one counts as progress: a text step
	/// going from 0 to 1 under the same step changes the string.
	/// </summary>
	static string GuideStep { get { return TutorialWindowController.mStep + "/" + TutorialWindowController.mTextStep; } }

	/// <summary>Taps the lit window or frame and waits for the guide's next step.</summary>
	static void Next(GameRun run, string path)
	{
		string before = GuideStep;
		run.Until(path);
		run.Tap(path);
		run.Until(() => GuideStep != before, "guide step after " + before);
	}

	[Fact]
	public void LobbyGuideRunsThroughQuestPresentAndGachaToItsEnd()
	{
		using (var run = new GameRun()) {
			ToNameChoice(run);
			// as after the first quest's clear scene: step BREAK, tutorial finished
			Account.AddTutorialStep();
			Account.AddTutorialStep();
			Account.FinishTutorial();
			// With the step raised twice from the name choice and the tutorial finished,
			// LoginCheck goes to the login bonus and then the guide, without the opening story or
			// the first quest.
			BackGroundFrame.next_state = new LLState_LoginCheck();
			run.Until("LoginBonus/LoginBonus/btn_ok");
			run.Tap("LoginBonus/LoginBonus/btn_ok");
			run.Until(WALL);
			Assert.Equal("クリアおめでとう！次はクエストに行ってみよう。", GameObject.Find("TutorialBattleUI/UI/window/draw/Label").GetComponent<UILabel>().text);

			// the quest menu, the story map, a quest, the team select with its helper, start
			Next(run, WALL);
			// Frame 5 opens the quest mode screen, asserted next.
			Next(run, FRAME + "5");
			Assert.NotNull(GameObject.Find("Lobby_QuestMode"));
			Next(run, WALL);
			Next(run, WALL);
			Next(run, WALL);
			Next(run, FRAME + "9");
			run.Until("Lobby_Dungeon/UILayerNonCamera/Panel/MapRoot/:Loader/:Item/scrollview/grid/page_01/spot_01/spot");
			Next(run, FRAME + "9");
			run.Until("Lobby_DungeonAreaSelectPopup/Lobby_DungeonSubMenu/UILayerNonCamera/UI_layout_quest_eventpart_sub/scroll_view/:extraPanel/:item.0001");
			Next(run, FRAME + "9");
			Next(run, WALL);
			Assert.Equal(TutorialWindowController.eTutorialStep.TEAMENTER, TutorialWindowController.mStep);
			// Frame 13 is tapped directly instead of through Next because this tap leaves for the
			// battle, whose start is awaited instead.
			run.Tap(FRAME + "13");
			run.UntilPastScenes(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "second battle");
			run.TapBattleToResult();
			// Winning the second battle moves the step to FRIEND.
			Assert.Equal((int)LobbyTutorialSystem.step.FRIEND, Account.getTutorial.Step);
			run.Tap("QuestResult/ResultPanel/btn_next");

			// back in the lobby (after the quest's clear scene): the present box, then the gacha; its card is the tutorial card
			run.UntilPastScenes(() => GameObject.Find(WALL) != null, "lobby guide");
			Next(run, WALL);
			Next(run, WALL);
			Next(run, FRAME + "14");
			run.Until("Lobby_PresentBox/UILayerNonCamera/PresentBox/scroll_view/grid/item_0000");
			Next(run, FRAME + "14");
			Next(run, FRAME + "14");
			run.Until(() => GameObject.Find("Lobby_Gasha/UILayerNonCamera/gacha_top/gacha_top_menu/page_right/Label_name") != null
				&& GameObject.Find("Lobby_Gasha/UILayerNonCamera/gacha_top/gacha_top_menu/page_right/Label_name").GetComponent<UILabel>().text != "" && Messages.isLoaded("Lobby_Gasha"), "gacha pages");
			run.Tap(FRAME + "14");
			run.Until(() => DialogController.IsActiveDialog, "gacha confirmation");
			// The step is already EVOLUTION while the gacha confirmation is open, before yes is
			// tapped.
			Assert.Equal((int)LobbyTutorialSystem.step.EVOLUTION, Account.getTutorial.Step);
			Next(run, "BackGroundFrame/Dialog/window/yes");
			Assert.Equal(TutorialWindowController.eTutorialStep.GACHAGET, TutorialWindowController.mStep);
			Assert.True(Account.getTutorial.isGetCard);
			Next(run, WALL);
			// The got-card screen is gone after this wall tap.
			Assert.Null(LocationEntityBase<GetCard>.getInstance());
			Next(run, WALL);
			run.Until(WALL);
			// The last wall tap is plain because the guide ends here and GuideStep may not change.
			run.Tap(WALL);
			run.Until(() => LocationEntityBase<TutorialBattleUI>.getInstance() == null && SystemBase<LobbyTutorialSystem>.Instance == null, "guide ended");
			TutorialLog log = Account.getTutorial;
			Assert.True(log.isFinish);
			Assert.Equal((int)LobbyTutorialSystem.step.EVOLUTION, log.Step);
			// GetPresent and StartQuest in Apis show the guide's present receipt and quest start
			// went to the server.
			Assert.Contains("GetPresent", run.Apis);
			Assert.Contains("StartQuest", run.Apis);
		}
	}
}
