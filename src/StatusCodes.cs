/// <summary>
/// ニックネーム変更 (ChangeNickName) の data_status。値はサーバーの ApiDataStatus と同じ
/// </summary>
public class StatusCodes
{
	public enum Code
	{
		/// <summary>
		/// Each member is cast from the server's enum, so these numbers always follow
		/// ApiDataStatus.
		/// </summary>
		OK = (int)ApiDataStatus.DataStatus.success,
		StatusCodes401_CyteMex_NicknameNull = (int)ApiDataStatus.DataStatus.nickname_is_empty,
		StatusCodes401_CyteMex_NicknameSame = (int)ApiDataStatus.DataStatus.same_nickname,
		StatusCodes401_CyteMex_NicknameLen = (int)ApiDataStatus.DataStatus.nickname_is_too_long,
		StatusCodes401_CyteMex_NicknameCant = (int)ApiDataStatus.DataStatus.negative_nickname,
		StatusCodes401_CyteMex_NicknameEmoji = (int)ApiDataStatus.DataStatus.negative_word,
		/// <summary>
		/// The only member given as a plain number: the HTTP 429 Too Many Requests status, not a
		/// value from ApiDataStatus.
		/// </summary>
		StatusCodes429_CyteMex_ContinueSameRequest = 429,	// 同じ要求の連続
	}
}
