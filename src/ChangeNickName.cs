/// <summary>
/// ニックネーム変更 (ChangeNickName) の結果: 登録されたニックネーム
/// </summary>
[System.Serializable]
public class ChangeNickName
{
	public string nickname;
}
