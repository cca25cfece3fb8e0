/*
 * Runs deferred actions once their conditions hold, using one time-based box plus named boxes kept
 * in a dictionary. Each entry is stored with the condition current when it was added. Invoke,
 * called once per frame, checks the time box and then each named box, runs every entry whose
 * condition is true, and drops named boxes left empty. createQueboxAndAddQue is the usual path:
 * reuse or create a box, set its condition and add one action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 名前付きキュー(Quebox)の集まり。MUTaskCheckQue が毎フレーム Invoke し、条件を満たした処理を一度だけ実行して外す。
/// Singleton&lt;QueboxCollection&gt;.ClearInstance() で全てのキューが消える。
/// </summary>
public class QueboxCollection : Singleton<QueboxCollection>
{
	public class Quebox
	{
		// 追加した時点の終了条件をエントリ毎に持つ(同名の箱へ別の条件で積まれても混ざらない)
		public Func<QueEntityStocker, bool> isFinally;
		List<KeyValuePair<QueEntityStocker, Func<QueEntityStocker, bool>>> stock = new List<KeyValuePair<QueEntityStocker, Func<QueEntityStocker, bool>>>();

		public Quebox Add(IQueEntity que)
		{
			return Add(que, 0f, true);
		}
		/// <summary>
		/// fromNow: time を今からの秒数として扱う。false なら Time.time の絶対値。
		/// </summary>
		public Quebox Add(IQueEntity que, float time, bool fromNow)
		{
			// With fromNow the time is relative: Add(q, 2f, true) at Time.time 10 stores 12. The
			// one-argument Add stores the current time, so on the time box it runs at the next
			// check.
			QueEntityStocker s = new QueEntityStocker(){ time = fromNow ? Time.time + time : time, que = que };
			stock.Add(new KeyValuePair<QueEntityStocker, Func<QueEntityStocker, bool>>(s, isFinally));
			return this;
		}
		public bool isEmpty { get { return stock.Count == 0; } }

		// 例外を出したエントリはログを出して捨てる。他のエントリとキューは止めない
		public void Invoke(string name)
		{
			// Loops over a copy so entries can be removed, or added by running actions, mid-loop.
			// Each entry is removed before Execute, so an action that throws is not run again.
			foreach (var e in stock.ToArray()) {
				try {
					if (!e.Value(e.Key)) { continue; }
					stock.Remove(e);
					e.Key.que.Execute();
				} catch (Exception ex) {
					stock.Remove(e);
					Debug.LogError("Exception! Quebox ...{0}\n{1}", name, ex);
				}
			}
		}
	}

	Dictionary<string, Quebox> boxes = new Dictionary<string, Quebox>();
	Quebox que = new Quebox(){ isFinally = s => Time.time >= s.time };

	/// <summary>
	/// 時間指定のキュー
	/// </summary>
	public static Quebox Que { get { return GetInstance().que; } }

	/// <summary>
	/// 同じ名前なら同じ箱を使う。isFinally はこの後に Add するエントリの条件になる。
	/// </summary>
	public static Quebox createQuebox(string name, Func<QueEntityStocker, bool> isFinally)
	{
		Quebox box;
		if (!GetInstance().boxes.TryGetValue(name, out box)) {
			box = new Quebox();
			GetInstance().boxes.Add(name, box);
		}
		box.isFinally = isFinally;
		return box;
	}

	public static void createQueboxAndAddQue(string name, Func<bool> func, Action done)
	{
		createQuebox(name, s => func()).Add(new QueEntity_Default(done));
	}

	/// <summary>
	/// 全ての箱を一度ずつ確認する。空になった箱は消す。
	/// </summary>
	public static void Invoke()
	{
		QueboxCollection self = GetInstance();
		self.que.Invoke("Que");
		foreach (var kv in self.boxes.ToArray()) {
			kv.Value.Invoke(kv.Key);
			Quebox now;
			// Removes the box only if the name still maps to this same box, so a different box
			// stored under that name during the pass is kept.
			if (kv.Value.isEmpty && self.boxes.TryGetValue(kv.Key, out now) && now == kv.Value) {
				self.boxes.Remove(kv.Key);
			}
		}
	}
}
