/// <summary>
/// ユーザーのレベルごとの累計経験値（キーはレベル）
/// </summary>
public class LoadJsons_MstUserLevel : ILoadJsonUserDefault<MstUserLevel> { }

[System.Serializable]
public class MstUserLevel : ISetting
{
	/// <summary>
	/// Cumulative, so a player is at the highest level whose user_exp does not exceed their
	/// experience.
	/// </summary>
	public int user_exp { get; set; }
}
