using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Quests: choose, start (refused and accepted), play to the result, continue; and the rules they rest on.</summary>
public class QuestTests
{
	const string Map = "Lobby_Dungeon/UILayerNonCamera/Panel/MapRoot/:Loader/:Item/scrollview/grid/page_01/spot_01/spot";
	const string Quests = "Lobby_DungeonAreaSelectPopup/Lobby_DungeonSubMenu/UILayerNonCamera/UI_layout_quest_eventpart_sub/scroll_view/:extraPanel/";
	const string Team = "Lobby_DungeonTeamselect/QuestUILayerNonCamera/UI_layout_team_select/";

	static T State<T>() where T : class
	{
		return LocationEntityBase<BackGroundFrame>.getInstance().getAdditionStateInstance<T>();
	}

	/// <summary>A player past the tutorial goes back to the title, logs in again, reaches the lobby and closes the notice.</summary>
	static GameRun ToLobby()
	{
		var run = new GameRun();
		run.TapTitle();
		run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_Tutorial, "tutorial");
		Account.FinishTutorial();
		var save = new SaveGame("BackGroundFrame", LoaderSetting.instance.SAVEGAME_ACCOUNT);
		TutorialLog log = save.Read<TutorialLog>();
		log.Step = (int)LobbyTutorialSystem.step.EVOLUTION;
		save.Store(log);
		BackGroundFrame.next_state = new LLState_BootFrame(true);
		run.TapTitle();
		const string ok = "LoginBonus/LoginBonus/btn_ok", close = "LoginNotice/LoginNotice/btn_close";
		run.Until(() => GameObject.Find(ok) != null && GameObject.Find("LoginBonus/LoginBonus/Label_message").GetComponent<UILabel>().text != "", "today's prize");
		run.Tap(ok);
		run.Until(() => GameObject.Find(close) != null && GameObject.Find(close).GetComponent<UIEventListener>() != null && !LoadStreamAccessManager.isLoading(), "notice");
		run.Tap(close);
		run.Until(() => State<LLState_LoginNotice>() == null && LLState_Lobby.isProgressFinishAll() && !LoadBase.isLoading(), "lobby loaded");
		return run;
	}


	/// <summary>From the story map's first spot, the quest of the row, the team select with a helper.</summary>
	static void ChooseQuest(GameRun run, string row, string spot = Map)
	{
		run.Tap(spot);
		run.Until(Quests + row);
		run.Tap(Quests + row);
		run.Until(() => GameObject.Find(Team + "Label_helper") != null && GameObject.Find(Team + "Label_helper").GetComponent<UILabel>().text != "", "helper chosen");
	}

	[Fact]
	public void QuestIsChosenRefusedStartedPlayedToTheServersRewardsAndContinueNeedsStones()
	{
		using (var run = ToLobby()) {
			var a = run.Server.State.Accounts.Single();
			run.Tap("Lobby/footer/btn_quest");
			run.Until("Lobby_QuestMode/questmode/btn_story");
			run.Tap("Lobby_QuestMode/questmode/btn_story");
			run.Until(Map);
			Assert.Equal("はじまりの森", GameObject.Find("Lobby_Dungeon/UILayerNonCamera/MapAnchor/categ_1/Label_name").GetComponent<UILabel>().text);
			Assert.Null(GameObject.Find("Lobby_Dungeon/UILayerNonCamera/MapAnchor/categ_2"));	// map 2 opens after map 1

			// 1-1-2 needs 60 stamina: the server refuses, the dialog's OK goes back to the team select
			ChooseQuest(run, ":item.0002");
			Assert.Equal("森の奥", GameObject.Find(Team + "Label_quest").GetComponent<UILabel>().text);
			run.Tap(Team + "btn_start");
			run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
			Assert.Equal(160004, run.Server.Requests.Last(r => r.Path == "/api/StartQuest").DataStatus);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Until(() => State<LLState_QuestCheck>() == null, "check removed");
			Assert.NotNull(GameObject.Find(Team + "btn_start"));

			// 1-1-1: accepted, the story scene (none written for it) passes to the quest
			run.Tap(Team + "btn_back");
			run.Until(Quests + ":item.0001");
			run.Tap(Quests + ":item.0001");
			run.Until(() => GameObject.Find(Team + "Label_quest") != null && GameObject.Find(Team + "Label_quest").GetComponent<UILabel>().text == "森の入口", "quest 1 chosen");
			run.Until(() => GameObject.Find(Team + "Label_helper").GetComponent<UILabel>().text != "", "helper chosen");
			run.Tap(Team + "btn_start");
			run.Until(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "battle");
			Assert.Equal(45, GameServer.QuestApis.Of(a).Stamina);
			Assert.False(LLState_VSequence.isFirsttimeSequence(101001));	// its story scene (0101001) is logged as seen

			// continue: refused without stones, then paid, then refused as already used
			a.Profile.totalPaidPoint = 0;
			Assert.Equal(160014, Continue(run, "c1"));
			a.Profile.totalPaidPoint = 1;
			Assert.Equal(0, Continue(run, "c1"));
			Assert.Equal(160015, Continue(run, "c1"));

			// the first shot clears the quest; the result shows what EndQuest gave
			int before = a.Profile.money;
			UICamera.Tap(Object.FindObjectOfType<PlInputSystem>().gameObject);
			run.Until("QuestResult/ResultPanel/btn_next");
			int money = SystemBase<BattleSystem>.Instance.GetMoney;
			Assert.Equal(120, a.Profile.exp);
			Assert.Equal(before + 100 + money, a.Profile.money);
			Assert.Equal("120", GameObject.Find("QuestResult/ResultPanel/Label_get_exp").GetComponent<UILabel>().text);
			Assert.Equal((100 + money).ToString(), GameObject.Find("QuestResult/ResultPanel/Label_get_money").GetComponent<UILabel>().text);
			Assert.Equal("2", GameObject.Find("QuestResult/ResultPanel/Label_level").GetComponent<UILabel>().text);
			Assert.Null(GameObject.Find("QuestMainMenu/UILayer/Panel/BattleUI"));
			run.Tap("QuestResult/ResultPanel/btn_next");
			run.Until("Lobby_Home/home");
			// the header shows the level the server keeps by MstUserLevel
			run.Until(() => GameObject.Find("Lobby/header/Label_level").GetComponent<UILabel>().text == "2", "header level");
		}
	}

	[Fact]
	public void RaidStartRefusedForAGoneBossGoesBackToTheRaidTopAndAFoundBossIsFought()
	{
		using (var run = ToLobby()) {
			var a = run.Server.State.Accounts.Single();
			// as the raid team select does, with its messages loaded
			LocationEntityBase<Lobby_RaidBattleTeamSelect>.LoadLocation(null);
			run.Until(() => Messages.isLoaded("Lobby_RaidBattleTeamSelect"), "raid messages");
			var helper = new QuestCooper { gameuserId = "0" };
			BackGroundFrame.additive_state = new LLState_QuestCheck(new RaidBossInstanceInfo { instanceId = 999, mapId = 1, partId = 1, questId = 1 }, 0, 1, helper);
			run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
			Assert.Equal(330002, run.Server.Requests.Last(r => r.Path == "/api/StartRaidBattle").DataStatus);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Until(() => State<LLState_Lobby_RaidBattle>() != null && State<LLState_Lobby_RaidBattle>().isActive(), "raid top");

			var boss = GameServer.QuestApis.AddRaidBoss(run.Server.State, a, 1, 1, 1);
			BackGroundFrame.additive_state = new LLState_QuestCheck(new RaidBossInstanceInfo { instanceId = boss.InstanceId, mapId = 1, partId = 1, questId = 1, isOwn = true }, 0, 1, helper);
			run.Until(() => Quest.getInstance() != null && Quest.getInstance().questtelegram != null && Quest.getInstance().questtelegram.RaidBattleMode, "raid quest");
			Assert.Equal(boss.InstanceId, Quest.getInstance().questtelegram.RaidInstanceId);
		}
	}

	static void Table<T>(string name)
	{
		ISettingGetter<JsonData, T>.Set(JsonMapper.ToObject(File.ReadAllText(Path.Combine(Application.dataPath, "Data", name + ".json"))));
	}

	[Fact]
	public void FormulasReadTheTablesAndTheTopLevelHoldsAtMaxExp()
	{
		Table<MstUserLevel>("MstUserLevel");
		Table<MstBuildUp>("MstBuildUp");
		Table<MstGrowCoef>("MstGrowCoef");
		Table<MstLimitBreakMaterial>("MstLimitBreakMaterial");
		Assert.Equal(1, UtilityGame.CalcUserLvFromTotalExp(99));
		Assert.Equal(2, UtilityGame.CalcUserLvFromTotalExp(100));
		Assert.Equal(150, UtilityGame.CalcUserNextExp(2));
		// the top level at and past its total (the loops stopped a row short: 0)
		Assert.Equal(10, UtilityGame.CalcUserLvFromTotalExp(3200));
		Assert.Equal(10, UtilityGame.CalcUserLvFromTotalExp(99999));
		Assert.Equal(3, UtilityGame.CalcLvFromTotalExp(2, 650));
		Assert.Equal(150, UtilityGame.CalcExpFromTotalExp(2, 650));
		Assert.Equal(10, UtilityGame.CalcLvFromTotalExp(1, 5000));
		Assert.Equal(1800, UtilityGame.CalcExpFromTotalExp(1, 5000));
		// min + (max1 - min) * MstGrowCoef[lv].normal_3 / 10000 + max1 * breaks * limitbreak_param_rate %
		Assert.Equal(210, UtilityGame.CalcHp("1", 1, 100, 1100, 0, 3, 2, 1));
		Assert.Equal(321, UtilityGame.CalcHp("1", 2, 100, 1100, 0, 3, 2, 1));
		Assert.Equal(200, UtilityGame.CalcSellPrice(10, 100));
	}

	[Fact]
	public void CategoriesAreTheMastersOpenedByTheServer()
	{
		Table<QuestCategList>("QuestCategList");
		ISettingGetter<JsonData_QuestCategTrn, QuestCategTrn>.Set(JsonMapper.ToObject(
			"[{\"index\":\"1\",\"isEnabled\":true},{\"index\":\"2\",\"isEnabled\":false},{\"index\":\"3\",\"isEnabled\":true}]"));
		Assert.Equal(new[] { "1", "3" }, QuestCategTrn.mergeMaster().Keys);
		Assert.False(ISettingGetter<JsonData, QuestCategList>.table("2").active);
	}

	[Fact]
	public void StorySceneIdOfAQuestAndOfItsClear()
	{
		var t = new QuestCheckTelegram { mapid = 1, partid = 2, questid = 5 };
		Assert.Equal("0102005", VSequence.parseEventIdFromQuest(t));
		t.onclear = true;
		Assert.Equal("0102105", VSequence.parseEventIdFromQuest(t));
		Assert.Equal("01000205", UtilityGame.GetQuestId(t));
	}

	/// <summary>Taps the battle until its result shows (each shot defeats one enemy).</summary>
	static void WinBattle(GameRun run)
	{
		const string next = "QuestResult/ResultPanel/btn_next";
		run.Until(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "battle");
		for (int i = 0; i < 10 && !EngineLoop.RunUntil(() => GameObject.Find(next) != null, 2f); i++) {
			var input = Object.FindObjectOfType<PlInputSystem>();
			if (input != null) UICamera.Tap(input.gameObject);
		}
		run.Until(next);
	}

	[Fact]
	public void SecondMapOpensOnceTheFirstIsClearedAndItsQuestIsPlayedToTheResult()
	{
		using (var run = ToLobby()) {
			GameServer.QuestApis.Of(run.Server.State.Accounts.Single()).Cleared.Add("01000101");
			run.Tap("Lobby/footer/btn_quest");
			run.Until("Lobby_QuestMode/questmode/btn_story");
			run.Tap("Lobby_QuestMode/questmode/btn_story");
			run.Until("Lobby_Dungeon/UILayerNonCamera/MapAnchor/categ_2");
			run.Tap("Lobby_Dungeon/UILayerNonCamera/MapAnchor/categ_2");
			string spot = Map.Replace("page_01", "page_02");
			run.Until(spot);
			ChooseQuest(run, ":item.0001", spot);
			Assert.Equal("山のふもと", GameObject.Find(Team + "Label_quest").GetComponent<UILabel>().text);
			run.Tap(Team + "btn_start");
			WinBattle(run);
			Assert.Equal("300", GameObject.Find("QuestResult/ResultPanel/Label_get_exp").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void StaminaComesBackAPointEveryThreeMinutes()
	{
		using (var run = ToLobby()) {
			var rec = GameServer.QuestApis.Of(run.Server.State.Accounts.Single());
			System.DateTime t = System.DateTime.UtcNow;
			run.Server.State.Clock = () => t.AddMinutes(2);
			rec.Stamina = 4;
			rec.StaminaTime = t;
			run.Tap("Lobby/footer/btn_quest");
			run.Until("Lobby_QuestMode/questmode/btn_story");
			run.Tap("Lobby_QuestMode/questmode/btn_story");
			run.Until(Map);
			ChooseQuest(run, ":item.0001");
			// 1-1-1 needs 5: two minutes on, still 4 (Data/Stamina.json: a point every 3 minutes)
			run.Tap(Team + "btn_start");
			run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
			Assert.Equal(160004, run.Server.Requests.Last(r => r.Path == "/api/StartQuest").DataStatus);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Until(() => State<LLState_QuestCheck>() == null, "check removed");
			run.Server.State.Clock = () => t.AddMinutes(3);
			run.Tap(Team + "btn_start");
			run.Until(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "battle");
			Assert.Equal(0, rec.Stamina);
		}
	}

	static int Continue(GameRun run, string id)
	{
		var c = Quest.getInstance().gameObject.AddComponent<LoadJsons_QuestContinue>();
		c.mSendContinueID = id;
		run.Until(() => c.isLoaded(), "continue answered");
		int status = c.mDataStatus;
		Object.Destroy(c);
		return status;
	}
}
