/*
 * Plays a story one message at a time. Start waits each frame until the VSequence location exists
 * and its table has loaded, then shows the first message. Each touch shows the next numbered
 * message and adds it to the log. A missing or empty message ends the story once. Awake stores a
 * static instance for the log view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ストーリーの画面 (VSequence_UI)。タッチでセリフ (VSequence のメッセージ "1","2",…) を順に出し、
/// 次がなければストーリーを終える (LLState_VSequence.callStateEnd)。ログは出したセリフの一覧
/// </summary>
public class APEvent_VSequence_UI : AttachPrefabEvent_Base
{
	static APEvent_VSequence_UI instance;
	int page;
	bool isEnd;
	List<string> log = new List<string>();

	void Awake()
	{
		instance = this;
	}

	// ストーリーが閉じた後に表を作り直さないよう、ロケーションがある間だけ見る
	static bool isLoaded
	{
		get { return LocationEntityBase<VSequence>.getInstance() != null && Messages.isLoaded(typeof(VSequence).ToString()); }
	}

	IEnumerator Start()
	{
		while (!isLoaded) {
			yield return null;
		}
		Event_The_Touch();
	}

	void Event_The_Touch()
	{
		if (isEnd || !isLoaded) {
			return;
		}
		// page is incremented before the lookup, so the first call reads key "1" and the next
		// reads "2".
		string text = Messages.table(typeof(VSequence).ToString()).get((++page).ToString());
		if (string.IsNullOrEmpty(text)) {
			// After this, isEnd makes every later touch return at once.
			isEnd = true;
			LLState_VSequence.callStateEnd();
			return;
		}
		log.Add(text);
		transform.Find("window/Label").GetComponent<UILabel>().text = text;
	}

	public static void StaticEvent_The_Touch_LogView()
	{
		// Does nothing when no instance has awoken or it has been destroyed.
		if (instance != null) {
			instance.Event_The_Touch_LogView();
		}
	}

	void Event_The_Touch_LogView()
	{
		transform.Find("log").gameObject.SetActive(true);
		// The log shows every message shown so far, one per line.
		transform.Find("log/Label").GetComponent<UILabel>().text = string.Join("\n", log.ToArray());
	}

	void Event_The_Touch_LogClose()
	{
		transform.Find("log").gameObject.SetActive(false);
	}
}
