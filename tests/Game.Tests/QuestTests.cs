/*
 * Plays the quest and raid flows end to end against the in-process test server, and checks the
 * table formulas those flows rest on. ToLobby gets a fresh run past the tutorial by rewriting the
 * saved tutorial log and booting again. ToStoryMap, ChooseQuest and StartRaid then walk the menus
 * by object paths built from the prefix constants. The tests set the server's per-account quest
 * record (stamina, stamina time, cleared quests, raid bosses) or its clock before tapping start.
 * They then compare the status the server logged with what the client shows. The remaining facts
 * load JSON tables into the static getters and call the formulas directly.
 */
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>Quests: choose, start (refused and accepted), play to the result, continue; and the rules they rest on.</summary>
public class QuestTests
{
	/// <summary>
	/// The first spot of page 01. The second-map test builds page 02's spot by replacing "page_01"
	/// in this string, so that segment must stay literal here.
	/// </summary>
	const string Map = "Lobby_Dungeon/UILayerNonCamera/Panel/MapRoot/:Loader/:Item/scrollview/grid/page_01/spot_01/spot";
	/// <summary>
	/// Ends with a slash because a row name such as ":item.0002" is appended directly.
	/// </summary>
	const string Quests = "Lobby_DungeonAreaSelectPopup/Lobby_DungeonSubMenu/UILayerNonCamera/UI_layout_quest_eventpart_sub/scroll_view/:extraPanel/";
	const string Team = "Lobby_DungeonTeamselect/QuestUILayerNonCamera/UI_layout_team_select/";

	/// <summary>
	/// Returns the background frame's additional state of type T, or null when that state is not
	/// active; the tests wait for null to know a state has closed.
	/// </summary>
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
		// The tutorial is marked finished and the log's step is set to EVOLUTION, the step the
		// lobby guide in TutorialTests ends on, before the log is stored.
		Account.FinishTutorial();
		var save = new SaveGame("BackGroundFrame", LoaderSetting.instance.SAVEGAME_ACCOUNT);
		TutorialLog log = save.Read<TutorialLog>();
		log.Step = (int)LobbyTutorialSystem.step.EVOLUTION;
		save.Store(log);
		// A boot frame as the next state restarts the client, and the second title tap logs in
		// again using the stored log.
		BackGroundFrame.next_state = new LLState_BootFrame(true);
		run.TapTitle();
		const string ok = "LoginBonus/LoginBonus/btn_ok", close = "LoginNotice/LoginNotice/btn_close";
		// The wait needs a filled message as well as the button, so the bonus answer has been
		// shown before OK is tapped.
		run.Until(() => GameObject.Find(ok) != null && GameObject.Find("LoginBonus/LoginBonus/Label_message").GetComponent<UILabel>().text != "", "today's prize");
		run.Tap(ok);
		// Close is tapped only once it has its event listener and no stream load is running.
		run.Until(() => GameObject.Find(close) != null && GameObject.Find(close).GetComponent<UIEventListener>() != null && !LoadStreamAccessManager.isLoading(), "notice");
		run.Tap(close);
		// The lobby counts as ready only when three things hold together: the notice state is
		// gone, all lobby progress has finished, and no load is running.
		run.Until(() => State<LLState_LoginNotice>() == null && LLState_Lobby.isProgressFinishAll() && !LoadBase.isLoading(), "lobby loaded");
		return run;
	}


	/// <summary>Home → the quest menu → the story map.</summary>
	static void ToStoryMap(GameRun run)
	{
		run.Tap("Lobby/footer/btn_quest");
		run.Until("Lobby_QuestMode/questmode/btn_story");
		run.Tap("Lobby_QuestMode/questmode/btn_story");
		run.Until(Map);
	}

	/// <summary>From the story map's first spot, the quest of the row, the team select with a helper.</summary>
	static void ChooseQuest(GameRun run, string row, string spot = Map)
	{
		run.Tap(spot);
		run.Until(Quests + row);
		run.Tap(Quests + row);
		// The team select is ready only when the helper label has text; the label merely existing
		// is not enough.
		run.Until(() => GameObject.Find(Team + "Label_helper") != null && GameObject.Find(Team + "Label_helper").GetComponent<UILabel>().text != "", "helper chosen");
	}

	[Fact]
	public void QuestIsChosenRefusedStartedPlayedToTheServersRewardsAndContinueNeedsStones()
	{
		using (var run = ToLobby()) {
			// Single throws unless the server holds exactly one account, which is the one this run
			// created.
			var a = run.Server.State.Accounts.Single();
			ToStoryMap(run);
			Assert.Equal("はじまりの森", GameObject.Find("Lobby_Dungeon/UILayerNonCamera/MapAnchor/categ_1/Label_name").GetComponent<UILabel>().text);
			Assert.Null(GameObject.Find("Lobby_Dungeon/UILayerNonCamera/MapAnchor/categ_2"));	// map 2 opens after map 1

			// 1-1-2 needs 40 stamina, 30 left: the server refuses, the dialog's OK goes back to the team select
			var rec = GameServer.QuestApis.Of(a);
			rec.Stamina = 30;
			// Setting the stamina time to the server's current clock means no recovery has
			// accrued, so StartQuest still sees 30.
			rec.StaminaTime = run.Server.State.Clock();
			ChooseQuest(run, ":item.0002");
			Assert.Equal("森の奥", GameObject.Find(Team + "Label_quest").GetComponent<UILabel>().text);
			run.Tap(Team + "btn_start");
			run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
			// Last picks the most recent StartQuest the server logged, and its DataStatus is the
			// refusal code.
			Assert.Equal(160004, run.Server.Requests.Last(r => r.Path == "/api/StartQuest").DataStatus);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Until(() => State<LLState_QuestCheck>() == null, "check removed");
			Assert.NotNull(GameObject.Find(Team + "btn_start"));

			// 1-1-1: accepted, its story scene plays into the quest
			rec.Stamina = 50;
			// Going back to the list and choosing 1-1-1 afresh makes the next start use the raised
			// stamina of 50.
			run.Tap(Team + "btn_back");
			run.Until(Quests + ":item.0001");
			run.Tap(Quests + ":item.0001");
			// The quest label is matched by text, so the earlier team select showing the refused
			// quest cannot satisfy this wait.
			run.Until(() => GameObject.Find(Team + "Label_quest") != null && GameObject.Find(Team + "Label_quest").GetComponent<UILabel>().text == "森の入口", "quest 1 chosen");
			run.Until(() => GameObject.Find(Team + "Label_helper").GetComponent<UILabel>().text != "", "helper chosen");
			run.Tap(Team + "btn_start");
			run.UntilPastScenes(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "battle");
			// 50 - 45 = 5, the stamina cost of 1-1-1 named in the stamina test.
			Assert.Equal(45, GameServer.QuestApis.Of(a).Stamina);
			Assert.False(LLState_VSequence.isFirsttimeSequence(101001));	// its story scene (0101001) is logged as seen

			// continue: refused without stones, then paid, then refused as already used
			a.Profile.totalPaidPoint = 0;
			// Continue sends each request through its own loader; the same id "c1" is used all
			// three times, so the third call is the repeat.
			Assert.Equal(160014, Continue(run, "c1"));
			a.Profile.totalPaidPoint = 1;
			Assert.Equal(0, Continue(run, "c1"));
			Assert.Equal(160015, Continue(run, "c1"));

			// each shot defeats one enemy and the next player shoots: two enemies, two taps, the second
			// player's last; the result shows what EndQuest gave
			int before = a.Profile.money;
			BattleSystem battle = SystemBase<BattleSystem>.Instance;
			Assert.Equal(2, battle.EmList.Count);
			// TapBattleToResult returns the number of taps it used, which is one per enemy here.
			Assert.Equal(2, run.TapBattleToResult());
			Assert.Equal(1, battle.mPlChr1Index);
			// GetMoney is what the battle itself dropped; the server's total adds it to the
			// quest's 100.
			int money = battle.GetMoney;
			Assert.Equal(120, a.Profile.exp);
			// With 120 exp, the profile is past the 100 at which CalcUserLvFromTotalExp gives
			// level 2, which matches the level label below.
			Assert.Equal(before + 100 + money, a.Profile.money);
			Assert.Equal("120", GameObject.Find("QuestResult/ResultPanel/Label_get_exp").GetComponent<UILabel>().text);
			Assert.Equal((100 + money).ToString(), GameObject.Find("QuestResult/ResultPanel/Label_get_money").GetComponent<UILabel>().text);
			Assert.Equal("2", GameObject.Find("QuestResult/ResultPanel/Label_level").GetComponent<UILabel>().text);
			// The battle UI is gone once the result panel is up.
			Assert.Null(GameObject.Find("QuestMainMenu/UILayer/Panel/BattleUI"));
			run.Tap("QuestResult/ResultPanel/btn_next");
			// UntilPastScenes is used wherever a story scene may play before the awaited
			// condition.
			run.UntilPastScenes(() => GameObject.Find("Lobby_Home/home") != null, "its clear scene, then home");
			// the header shows the level the server keeps by MstUserLevel
			run.Until(() => GameObject.Find("Lobby/header/Label_level").GetComponent<UILabel>().text == "2", "header level");
		}
	}

	const string Anchor = "Lobby_Dungeon/UILayerNonCamera/MapAnchor/", Rec = "Lobby_DungeonRecSetting/UILayerNonCamera/";

	static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void EventModeListsTheEventMapsStoryModeTheStoryMapsAndTheRecSettingShowsOnEachOpen()
	{
		using (var run = ToLobby()) {
			run.Tap("Lobby/footer/btn_quest");
			run.Until("Lobby_QuestMode/questmode/btn_event");
			run.Tap("Lobby_QuestMode/questmode/btn_event");
			// Event mode shows category 3 and no category 1; story mode, later in this test, shows
			// the reverse.
			run.Until(Anchor + "categ_3");
			Assert.Equal("イベント", Label(Anchor + "categ_3/Label_name"));
			Assert.Null(GameObject.Find(Anchor + "categ_1"));

			// the record setting's label, at first and when reopened with recording on
			foreach (string shown in new[] { "バトルを録画しない", "バトルを録画する" }) {
				// btn_on is tapped on both passes, so the second pass's label reflects the first
				// pass's tap, and the loop ends with recording on.
				run.Tap("Lobby_Dungeon/UILayerNonCamera/btn_rec");
				run.Until(() => GameObject.Find(Rec + "Label_rec") != null && Label(Rec + "Label_rec") != "", "record setting's label");
				Assert.Equal(shown, Label(Rec + "Label_rec"));
				run.Tap(Rec + "btn_on");
				run.Tap(Rec + "btn_back");
				run.Until(() => State<LLState_Lobby_DungeonRecSetting>() == null, "record setting closed");
			}

			run.Tap("Lobby_Dungeon/UILayerNonCamera/btn_back");
			run.Until("Lobby_QuestMode/questmode/btn_story");
			run.Tap("Lobby_QuestMode/questmode/btn_story");
			run.Until(Anchor + "categ_1");
			Assert.Null(GameObject.Find(Anchor + "categ_3"));
		}
	}

	const string Raid = "Lobby_RaidBattle/raidbattle/boss_grid/", RaidTeam = "Lobby_RaidBattleTeamSelect/teamselect/";

	/// <summary>From the raid list, the boss's team select with a helper, then its start.</summary>
	static void StartRaid(GameRun run, GameServer.QuestApis.RaidBoss boss)
	{
		// Boss rows are named boss_<InstanceId> from the server's data, so a boss's row is found
		// by its id.
		run.Until(Raid + "boss_" + boss.InstanceId);
		run.Tap(Raid + "boss_" + boss.InstanceId);
		run.Until(() => GameObject.Find(RaidTeam + "Label_helper") != null && Label(RaidTeam + "Label_helper") != "", "helper chosen");
		run.Tap(RaidTeam + "btn_start");
	}

	/// <summary>
	/// Checks both the logged StartRaidBattle status and the dialog's message, closes the dialog,
	/// and waits for the quest check state to end. Where the client goes after that depends on the
	/// refusal.
	/// </summary>
	static void RaidRefused(GameRun run, int status, string message)
	{
		run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
		Assert.Equal(status, run.Server.Requests.Last(r => r.Path == "/api/StartRaidBattle").DataStatus);
		Assert.Equal(message, Label("BackGroundFrame/Dialog/window/message"));
		run.Tap("BackGroundFrame/Dialog/window/submit");
		run.Until(() => State<LLState_QuestCheck>() == null, "check removed");
	}

	[Fact]
	public void RaidListIsTheServersBossesAndABossIsFoughtToItsResultOrRefusedWithTheRaidMessages()
	{
		using (var run = ToLobby()) {
			run.Tap("Lobby_Home/menu/btn_raid");
			// The list is polled until the server reports two bosses, and the array's order gives
			// bosses[0] and bosses[1].
			run.Until(() => GameServer.QuestApis.RaidBosses(run.Server.State).Count == 2, "the player's bosses");
			var bosses = GameServer.QuestApis.RaidBosses(run.Server.State).ToArray();
			run.Until(Raid + "boss_" + bosses[1].InstanceId);
			Assert.Equal("森の入口", Label(Raid + "boss_" + bosses[0].InstanceId + "/Label_name"));
			Assert.Equal("森の奥", Label(Raid + "boss_" + bosses[1].InstanceId + "/Label_name"));

			// 森の奥 needs 40 stamina, 30 left: refused, the team select stays
			var rec = GameServer.QuestApis.Of(run.Server.State.Accounts.Single());
			rec.Stamina = 30;
			rec.StaminaTime = run.Server.State.Clock();
			StartRaid(run, bosses[1]);
			Assert.Equal("森の奥", Label(RaidTeam + "Label_quest"));
			RaidRefused(run, 330013, "スタミナが足りません。");
			Assert.NotNull(GameObject.Find(RaidTeam + "btn_start"));

			// beaten meanwhile: refused, back to the raid top, whose list no longer has it
			bosses[1].Finished = true;
			// The same start button now meets a boss the server has marked finished, so the status
			// becomes 330007.
			run.Tap(RaidTeam + "btn_start");
			RaidRefused(run, 330007, "このボスとのバトルは終わっています。");
			// Unlike the stamina refusal, this refusal closes the team select and makes the raid
			// top active again.
			run.Until(() => State<LLState_Lobby_RaidBattleTeamSelect>() == null && State<LLState_Lobby_RaidBattle>().isActive(), "raid top");
			run.Until(() => GameObject.Find(Raid + "boss_" + bosses[1].InstanceId) == null && GameObject.Find(Raid + "boss_" + bosses[0].InstanceId) != null, "list read again");

			// 森の入口: the raid battle, played to its result
			StartRaid(run, bosses[0]);
			// The boss's instance id in the quest telegram ties the battle to bosses[0].
			run.UntilPastScenes(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "raid battle");
			Assert.True(Quest.getInstance().questtelegram.RaidBattleMode);
			Assert.Equal(bosses[0].InstanceId, Quest.getInstance().questtelegram.RaidInstanceId);
			run.TapBattleToResult();
			// Winning the raid marks that boss finished on the server.
			Assert.True(bosses[0].Finished);
			Assert.Equal("120", Label("QuestResult/ResultPanel/Label_get_exp"));
		}
	}

	/// <summary>
	/// Reads Data/&lt;name&gt;.json under Application.dataPath into the static getter for T, so the
	/// expected values below follow those files.
	/// </summary>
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
		// Level 2 starts at 100 total exp: 99 gives level 1 and 100 gives level 2.
		Assert.Equal(1, UtilityGame.CalcUserLvFromTotalExp(99));
		Assert.Equal(2, UtilityGame.CalcUserLvFromTotalExp(100));
		Assert.Equal(150, UtilityGame.CalcUserNextExp(2));
		// the top level at and past its total (the loops stopped a row short: 0)
		Assert.Equal(10, UtilityGame.CalcUserLvFromTotalExp(3200));
		Assert.Equal(10, UtilityGame.CalcUserLvFromTotalExp(99999));
		// With first argument 2, 650 total gives level 3 and 150. With first argument 1, 5000
		// gives level 10 and 1800.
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
		// Server rows 1 and 3 are enabled and row 2 is not, so the merge keeps masters 1 and 3 and
		// leaves master 2 inactive.
		ISettingGetter<JsonData_QuestCategTrn, QuestCategTrn>.Set(JsonMapper.ToObject(
			"[{\"index\":\"1\",\"isEnabled\":true},{\"index\":\"2\",\"isEnabled\":false},{\"index\":\"3\",\"isEnabled\":true}]"));
		Assert.Equal(new[] { "1", "3" }, QuestCategTrn.mergeMaster().Keys);
		Assert.False(ISettingGetter<JsonData, QuestCategList>.table("2").active);
	}

	[Fact]
	public void StorySceneIdOfAQuestAndOfItsClear()
	{
		// The scene id uses two digits each for map and part and three for the quest: 01 02 005.
		// Onclear adds 100 to the quest field, giving 105. GetQuestId uses 01, 0002 and 05.
		var t = new QuestCheckTelegram { mapid = 1, partid = 2, questid = 5 };
		Assert.Equal("0102005", VSequence.parseEventIdFromQuest(t));
		t.onclear = true;
		Assert.Equal("0102105", VSequence.parseEventIdFromQuest(t));
		Assert.Equal("01000205", UtilityGame.GetQuestId(t));
	}

	[Fact]
	public void SecondMapOpensOnceTheFirstIsClearedAndItsQuestIsPlayedToTheResult()
	{
		using (var run = ToLobby()) {
			// In GetQuestId's form, 01000101 is quest 1-1-1; marking it cleared on the server
			// opens category 2.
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
			run.UntilPastScenes(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "battle");
			run.TapBattleToResult();
			Assert.Equal("300", GameObject.Find("QuestResult/ResultPanel/Label_get_exp").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void StaminaComesBackAPointEveryThreeMinutes()
	{
		using (var run = ToLobby()) {
			var rec = GameServer.QuestApis.Of(run.Server.State.Accounts.Single());
			System.DateTime t = System.DateTime.UtcNow;
			// The server clock is pinned to t: two minutes past the stamina time for the first
			// start, and three minutes past it for the second.
			run.Server.State.Clock = () => t.AddMinutes(2);
			rec.Stamina = 4;
			rec.StaminaTime = t;
			ToStoryMap(run);
			ChooseQuest(run, ":item.0001");
			// 1-1-1 needs 5: two minutes on, still 4 (Data/Stamina.json: a point every 3 minutes)
			run.Tap(Team + "btn_start");
			run.Until(() => DialogController.IsActiveDialog, "refusal dialog");
			Assert.Equal(160004, run.Server.Requests.Last(r => r.Path == "/api/StartQuest").DataStatus);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			run.Until(() => State<LLState_QuestCheck>() == null, "check removed");
			run.Server.State.Clock = () => t.AddMinutes(3);
			run.Tap(Team + "btn_start");
			run.UntilPastScenes(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, "battle");
			// 4 plus the one recovered point, minus 1-1-1's 5, leaves 0.
			Assert.Equal(0, rec.Stamina);
		}
	}

	/// <summary>
	/// Adds a fresh continue loader to the quest object, waits for its answer, keeps its status and
	/// destroys it, so each call is a separate request.
	/// </summary>
	static int Continue(GameRun run, string id)
	{
		var c = Quest.getInstance().gameObject.AddComponent<LoadJsons_QuestContinue>();
		c.mSendContinueID = id;
		run.Until(() => c.isLoaded(), "continue answered");
		int status = c.mDataStatus;
		Object.Destroy(c);
		return status;
	}

	[Fact]
	public void AFieldTappedFromTheFirstPlayersArrivalStillNeedsAShotForEachEnemy()
	{
		using (var run = ToLobby()) {
			ToStoryMap(run);
			ChooseQuest(run, ":item.0001");
			run.Tap(Team + "btn_start");
			// Read through a delegate so that each check sees the current instance, which may
			// still be null.
			System.Func<BattleSystem> battle = () => SystemBase<BattleSystem>.Instance;
			run.UntilPastScenes(() => battle() != null && battle().AlivePlList1.Count > 0, "the first player on the field");
			// tapped every frame while its enemies are still being placed: 1-1-1's two enemies take two shots
			int shots = 0;
			// Taps the player input every frame. A tap counts as a shot only when the step was
			// INPUT_WAIT just before it and is PLAYER_ATTACK after it, so taps during placement or
			// attacks are not counted.
			run.Until(() => {
				if (GameObject.Find("QuestResult/ResultPanel/btn_next") != null) return true;
				bool waiting = battle() != null && battle().MainStep == BattleSystem.eMSTEP.INPUT_WAIT;
				UICamera.Tap(Object.FindObjectOfType<PlInputSystem>().gameObject);
				if (waiting && battle().MainStep == BattleSystem.eMSTEP.PLAYER_ATTACK) shots++;
				return false;
			}, "the result");
			Assert.Equal(2, shots);
		}
	}
}
