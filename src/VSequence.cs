using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ビジュアルスクリプト用ロケーション.
/// </summary>
public class VSequence : LocationDefault<VSequence> {

	/// <summary>
	/// 登場キャラクター.
	/// </summary>
	public Dictionary<string, GameObject> characters = new Dictionary<string, GameObject>();

	public VSequence (){}

	/// <summary>
	/// The name_format.
	/// </summary>
	public static readonly string name_format = "{0}_{1:d7}";

	/// <summary>
	/// Parses the quest event identifier.
	/// </summary>
	/// <returns>The quest event identifier.</returns>
	/// <param name="param">Parameter.</param>
	public static string parseEventIdFromQuest(QuestCheckTelegram param) {
		return parseEventIdFromQuest(param.mapid, param.partid, param.questid, param.onclear);
	}
	/// <summary>
	/// Parses the quest event identifier.
	/// </summary>
	/// <returns>The quest event identifier.</returns>
	/// <param name="mapid">Mapid.</param>
	/// <param name="partid">Partid.</param>
	/// <param name="questid">Questid.</param>
	/// <param name="onclear">If set to <c>true</c> onclear.</param>
	public static string parseEventIdFromQuest(int mapid, int partid, int questid, bool onclear) {
		// Two digits each for map and part, three for quest; a clear event adds 100 to the quest
		// id, so map 1, part 2, quest 5 gives "0102005" on entry and "0102105" on clear.
		return string.Format("{0:00}{1:00}{2:000}", mapid, partid, onclear ? questid + 100 : questid);
	}

	/// <summary>
	/// Gets or sets the eventid.
	/// </summary>
	/// <value>The eventid.</value>
	public int eventid {
		get;
		set;
	}

	/// <summary>
	/// プレハブ類の対象指定を自動化する、こちらはスクリプトに依存するように指定するため _no ではなくインスタンス ID を使用する。
	/// A eventid xx01000
	/// B id x010000
	/// </summary>
	/// <returns>The component name.</returns>
	public override string AutoComponentName () {
		// The event id is zero-padded to seven digits after the base name, so base "VSequence"
		// with eventid 102005 gives "VSequence_0102005".
		Debug.Log("AutoComponentName ...{0}", string.Format(name_format, base.AutoComponentName(), eventid));
		return string.Format(name_format, base.AutoComponentName(), eventid);
	}
	
	// ビジュアルスクリプトL10N 内部は通常の固定 json 参照に変更。
	public override void setMessageTable () {
	}

}
