// Part of the game-server stand-in (not the real server): the result_code and data_status numbers
// it sends, copied from the client's LoadJsonsNlib_ErrorCode and ApiDataStatus tables.
namespace GameServer
{
	public static class ErrorCodes
	{
		// result_code: protocol errors (LoadJsonsNlib_ErrorCode)
		public const int SYSTEM_ERROR = 1000;
		public const int NOT_SUPPORTED = 1002;
		public const int INVALID_SESSION = 10000;
		public const int INVALID_SESSION_KEY = 10002;
		public const int INVALID_PARAM = 30000;
		public const int LOGIN_FAILED = 40000;
		public const int ACCOUNT_NEED_FIX = 40004;
		public const int ACCOUNT_NOT_FOUND = 40007;
		public const int ACCOUNT_EXISTS = 40012;
		public const int GAME_NO_LOGIN_BONUS = 110002;

		// data_status: game-rule refusals (ApiDataStatus.DataStatus), sent with result_code 0
		public const int nickname_is_empty = 121001;
		public const int same_nickname = 121002;
		public const int nickname_is_too_long = 121004;
	}
}
