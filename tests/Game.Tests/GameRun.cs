using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game for a test: the server stand-in on free loopback ports and scene 0 played with
/// a new data folder (or a given one, for a returning player).
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly GameServer.Server Server;
	public readonly string DataDir;

	public GameRun(string dataDir = null, GameServer.Server server = null)
	{
		Reboot();
		Server = server ?? new GameServer.Server(Application.dataPath);
		if (!Server.IsRunning) Server.Start();
		DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Scene0.Play(Server.BaseUrl, DataDir, Server.WsPort);
	}

	/// <summary>Runs frames until the object at the path is active.</summary>
	public void Until(string path, float seconds = 30f)
	{
		Assert.True(EngineLoop.RunUntil(() => GameObject.Find(path) != null, seconds), "not shown in time: " + path);
	}

	public void Until(Func<bool> condition, string what, float seconds = 30f)
	{
		Assert.True(EngineLoop.RunUntil(condition, seconds), "not reached in time: " + what);
	}

	/// <summary>Runs until the condition holds with no story scene left, tapping through the scenes shown on the way
	/// (a quest's scene plays the first time it is entered or cleared).</summary>
	public void UntilPastScenes(Func<bool> condition, string what)
	{
		Until(() => {
			GameObject touch = GameObject.Find("VSequence_UI/UI/touch");
			if (touch != null) UICamera.Tap(touch);
			return touch == null && condition();
		}, what);
	}

	/// <summary>Waits for the title to fade in and taps it.</summary>
	public void TapTitle()
	{
		Until("BootFrame/Title");
		var title = UnityEngine.Object.FindObjectOfType<LPDBootFrameCoroutine_Title>();
		Until(() => title.isPlayed, "title faded in");
		Tap("BootFrame/Title");
	}

	public void Tap(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no active object: " + path);
		UICamera.Tap(go);
	}

	/// <summary>Taps the battle field on each turn until the quest's result shows; gives the number of taps.</summary>
	public int TapBattleToResult()
	{
		const string result = "QuestResult/ResultPanel/btn_next";
		Func<bool> input = () => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN
			&& SystemBase<BattleSystem>.Instance.MainStep == BattleSystem.eMSTEP.INPUT_WAIT;
		for (int taps = 0; ; taps++) {
			Until(() => GameObject.Find(result) != null || input(), "a turn or the result");
			if (GameObject.Find(result) != null) return taps;
			UICamera.Tap(UnityEngine.Object.FindObjectOfType<PlInputSystem>().gameObject);
			Until(() => !input(), "the shot");
		}
	}

	/// <summary>The API names the server answered, in order.</summary>
	public string[] Apis
	{
		get { return Server.Requests.Where(r => r.Path.StartsWith("/api/")).Select(r => r.Path.Substring(5)).ToArray(); }
	}

	public void Dispose()
	{
		Reboot();
		Server.Stop();
	}

	/// <summary>Ends a game still running as the game's own reboot does (OnBoot.Reboot), without loading
	/// scene 0 again, so that the next run starts from the state a new boot has. The game's reboot keeps
	/// the gacha tab's static reload flag; a new process starts with it unset, so it is unset here.</summary>
	static void Reboot()
	{
		OnBoot boot = UnityEngine.Object.FindObjectOfType<OnBoot>();
		if (boot != null && LocationEntityBase<BackGroundFrame>.getInstance() != null) {
			bool done = false;
			boot.Reboot(act => done = true);
			EngineLoop.RunUntil(() => done, 10f);
		}
		APEvent_Lobby_ChildBase.isReloadFinish = false;
	}
}
