/// <summary>
/// 敵キャラの配置設定（キーは配置名）
/// </summary>
public class LoadJsons_EnemySetting : ILoadJsonUserDefault<EnemySetting>
{
	/// チュートリアルで選んだキャラ（最初のバトルの敵設定の種類）
	public static int Type;
}

/// <summary>
/// Stats and motion values are typed as int or float, while the enemy type, skill slots and
/// treasure kind stay strings holding enum names or keys.
/// </summary>
[System.Serializable]
public class EnemySetting : ISetting
{
	public string chrType { get; set; }	// "chara_<id>"
	public string appEnemyType { get; set; }	// ChrDefine.eEnemyType
	public string appEnemySubType { get; set; }	// ChrDefine.eEnemySubType
	public int attack { get; set; }
	public int defence { get; set; }
	/// <summary>
	/// The motion values are floats, grouped in pairs such as accel with accelSecond and speedMax
	/// with speedMaxCoefficient.
	/// </summary>
	public float accel { get; set; }
	public float accelSecond { get; set; }
	public float speedMax { get; set; }
	public float speedMaxCoefficient { get; set; }
	public float fatigueMax { get; set; }
	public float fatigueMaxSecond { get; set; }
	public float pushPower { get; set; }
	public float pushCoefficient { get; set; }
	/// <summary>
	/// The attack turn counts are whole numbers, unlike the float motion values above them.
	/// </summary>
	public int atkTurnFirst { get; set; }
	public int atkTurnMax { get; set; }
	// ボスSPスキル（EnemySPSkillSetting のキー、未使用は "none" か空）
	public string enemySkill001 { get; set; }
	public string enemySkill002 { get; set; }
	public string enemySkill003 { get; set; }
	public string enemySkill004 { get; set; }
	public string enemySkill005 { get; set; }
	public string enemySkill006 { get; set; }
	public string enemySkill007 { get; set; }
	public string enemySkill008 { get; set; }
	public string enemySkill009 { get; set; }
	public string enemySkill010 { get; set; }
	/// <summary>
	/// Parsed as ChrDefine.eTreasure, whose names are also the keys of TreasureParamSetting.
	/// </summary>
	public string treasureKindID { get; set; }	// ChrDefine.eTreasure
	public int treasureMoney { get; set; }
}
