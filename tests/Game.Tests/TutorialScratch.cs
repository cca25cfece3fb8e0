using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialScratch
{
	static StreamWriter o;
	static void Tree(GameObject go, int depth)
	{
		var parts = go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c =>
			c is UILabel l ? "UILabel \"" + l.text + "\"" : c is UIInput i ? "UIInput \"" + i.value + "\"" : c is UISprite s ? "UISprite '" + s.spriteName + "'" : c.GetType().Name);
		o.WriteLine(new string(' ', depth * 2) + go.name + " [" + string.Join(", ", parts) + "]");
		foreach (Transform child in go.transform) if (child.gameObject.activeSelf) Tree(child.gameObject, depth + 1);
	}
	static void Dump(string title) { o.WriteLine("==== " + title + " state=" + LocationEntityBase<BackGroundFrame>.getInstance().state + " step=" + TutorialWindowController.mStep + "/" + TutorialWindowController.mTextStep); foreach (var r in EngineLoop.SceneObjects().Where(g => g.transform.parent == null && g.activeInHierarchy)) if (!new[]{"Configure",":assetbundle_caching","BackGroundFrame"}.Contains(r.name)) Tree(r, 0); o.Flush(); }

	[Fact]
	public void Explore()
	{
		if (Environment.GetEnvironmentVariable("TUT_SCRATCH") == null) return;
		o = new StreamWriter("/tmp/tut/scratch.txt");
		using (var run = new GameRun()) {
			run.Until("BootFrame/Title");
			var title = UnityEngine.Object.FindObjectOfType<LPDBootFrameCoroutine_Title>();
			run.Until(() => title.isPlayed, "title");
			run.Tap("BootFrame/Title");
			run.Until("Tutorial/UI/DecideName/UI_layout_tutorial_name/popup_window/btn_ok");
			if (Environment.GetEnvironmentVariable("TUT_FULL") != null) {
				run.Tap("Tutorial/UI/DecideName/UI_layout_tutorial_name/popup_window/btn_ok");
				run.Until("Tutorial/UI/CharacterSelect/chara_21");
				run.Tap("Tutorial/UI/CharacterSelect/chara_21");
				run.Tap("Tutorial/UI/DecideCharacter/UI_layout_tutorial_card/btn_yes");
				for (int i = 0; i < 40 && !(LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_Quest); i++) { var t = GameObject.Find("VSequence_UI/UI/touch"); if (t != null) UICamera.Tap(t); EngineLoop.RunUntil(() => false, 0.5f); }
				run.Until(() => Quest.getInstance() != null && Quest.getInstance().questtelegram != null, "quest");
				EngineLoop.RunUntil(() => false, 3);
				Dump("quest");
				if (GameObject.Find("QuestResult") == null) { Account.AddTutorialStep(); BackGroundFrame.next_state = new LLState_QuestCheck(Quest.getInstance()); }
				for (int i = 0; i < 40 && !(LocationEntityBase<BackGroundFrame>.getInstance().state is LLState_LoginCheck); i++) { var t = GameObject.Find("VSequence_UI/UI/touch"); if (t != null) UICamera.Tap(t); EngineLoop.RunUntil(() => false, 0.5f); }
				o.WriteLine("tutorial log: " + LitJson.JsonMapper.ToJson(Account.getTutorial));
			} else {
			Account.AddTutorialStep(); Account.AddTutorialStep(); Account.FinishTutorial();
			BackGroundFrame.next_state = new LLState_LoginCheck();
			}
			EngineLoop.RunUntil(() => GameObject.Find("LoginBonus/LoginBonus/btn_ok") != null, 60);
			UICamera.Tap(GameObject.Find("LoginBonus/LoginBonus/btn_ok"));
			bool ok = EngineLoop.RunUntil(() => GameObject.Find("TutorialBattleUI/UI/window/draw/wall") != null, 60);
			EngineLoop.RunUntil(() => false, 2);
			Dump("lobby " + ok);
			string[] taps = (Environment.GetEnvironmentVariable("TUT_TAPS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries);
			foreach (string t in taps) {
				if (t.StartsWith("wait")) { EngineLoop.RunUntil(() => false, float.Parse(t.Substring(4))); continue; }
				if (t == "shoot") { EngineLoop.RunUntil(() => SystemBase<BattleSystem>.Instance != null && SystemBase<BattleSystem>.Instance.GameStep == BattleSystem.eGSTEP.MAIN, 30); UICamera.Tap(UnityEngine.Object.FindObjectOfType<PlInputSystem>().gameObject); EngineLoop.RunUntil(() => GameObject.Find("QuestResult/ResultPanel/btn_next") != null, 30); o.WriteLine("tutorial log: " + LitJson.JsonMapper.ToJson(Account.getTutorial)); continue; }
				if (t.StartsWith("until ")) { EngineLoop.RunUntil(() => GameObject.Find(t.Substring(6)) != null, 30); continue; }
				var go = GameObject.Find(t);
				o.WriteLine(">>> tap " + t + (go == null ? " MISSING" : ""));
				if (go != null) UICamera.Tap(go);
				EngineLoop.RunUntil(() => false, 1.5f);
				Dump("after " + t);
			}
		}
		o.Close();
	}
}
