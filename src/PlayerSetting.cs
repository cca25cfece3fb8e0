/// <summary>
/// プレイヤーキャラの配置設定（キーは配置名 / TutorialPlayer01-03）
/// </summary>
public class LoadJsons_PlayerSetting : ILoadJsonUserDefault<PlayerSetting> { }

/// <summary>
/// One player placement entry; LSUser_Quest lists LoadJsons_PlayerSetting among the settings every
/// quest loads. All values are public get/set properties, so a mapper that binds by member name can
/// fill them from the entry's keys.
/// </summary>
[System.Serializable]
public class PlayerSetting : ISetting
{
	public string chrType { get; set; }	// "chara_<id>"
	public int level { get; set; }
	public int boostLevel { get; set; }	// ブーストスキルレベル(0-5)
	public int attack { get; set; }
	public int defence { get; set; }
	public int addAttack { get; set; }
	public int addSpeed { get; set; }
	public int addRecovery { get; set; }
	public float bonusAttackRate { get; set; }
	public float accel { get; set; }
	public float accelSecond { get; set; }
	public float speedMax { get; set; }
	public float speedMaxCoefficient { get; set; }
	public float fatigueMax { get; set; }
	public float fatigueMaxSecond { get; set; }
	public float pushPower { get; set; }
	public float pushCoefficient { get; set; }
}
