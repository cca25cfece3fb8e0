// Part of the game-server stand-in (not the real server): account creation and login. The client
// makes its own app_id and password (Account.createTmp); the server gives the gameuser_id and the
// session (session_key, session_id, session_id2) in the envelope.
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class AccountApis
	{
		public static void Register(ApiTable t)
		{
			t.Add("CreateAccount", false, CreateAccount);
			t.Add("FixCreateAccount", false, FixCreateAccount);
			t.Add("Login", false, Login);
		}

		/// <summary>In: app_id, password. A new account, logged in. An app_id already taken: ACCOUNT_EXISTS.</summary>
		static ApiReply CreateAccount(ApiRequest r)
		{
			if (!r.Has("app_id") || !r.Has("password")) return ApiReply.Error(ErrorCodes.INVALID_PARAM);
			if (r.State.FindByAppId(r.Field("app_id")) != null) return ApiReply.Error(ErrorCodes.ACCOUNT_EXISTS);
			var a = r.State.Create(r.Field("app_id"), r.Field("password"));
			return LoggedIn(r, a);
		}

		/// <summary>
		/// Guest registration. In: app_id, password. The account of that app_id when the password
		/// matches (LOGIN_FAILED when not), else a new one; logged in either way, so a repeated call
		/// after a lost answer gives the same account. Also the repair after ACCOUNT_NEED_FIX.
		/// </summary>
		static ApiReply FixCreateAccount(ApiRequest r)
		{
			if (!r.Has("app_id") || !r.Has("password")) return ApiReply.Error(ErrorCodes.INVALID_PARAM);
			var a = r.State.FindByAppId(r.Field("app_id"));
			if (a == null) a = r.State.Create(r.Field("app_id"), r.Field("password"));
			else if (a.Password != r.Field("password")) return ApiReply.Error(ErrorCodes.LOGIN_FAILED);
			a.NeedFix = false;
			return LoggedIn(r, a);
		}

		/// <summary>
		/// In: gameuser_id (or app_id), password; app_id must match too when both are sent.
		/// Unknown account: ACCOUNT_NOT_FOUND; wrong password or app_id: LOGIN_FAILED; an account
		/// marked NeedFix: ACCOUNT_NEED_FIX (the client registers again with FixCreateAccount).
		/// </summary>
		static ApiReply Login(ApiRequest r)
		{
			if (!r.Has("password") || (!r.Has("gameuser_id") && !r.Has("app_id"))) return ApiReply.Error(ErrorCodes.INVALID_PARAM);
			var a = r.Has("gameuser_id") ? r.State.Find(r.Field("gameuser_id")) : r.State.FindByAppId(r.Field("app_id"));
			if (a == null) return ApiReply.Error(ErrorCodes.ACCOUNT_NOT_FOUND);
			if (a.Password != r.Field("password")) return ApiReply.Error(ErrorCodes.LOGIN_FAILED);
			if (r.Has("app_id") && a.AppId != r.Field("app_id")) return ApiReply.Error(ErrorCodes.LOGIN_FAILED);
			if (a.NeedFix) return ApiReply.Error(ErrorCodes.ACCOUNT_NEED_FIX);
			return LoggedIn(r, a);
		}

		/// <summary>A new session; data is the profile (as GetUserData) plus the account's state.</summary>
		static ApiReply LoggedIn(ApiRequest r, UserAccount a)
		{
			r.State.Login(a);
			JsonObject data = a.Profile.ToJson(a.GameuserId);
			data["gameuser_id"] = a.GameuserId;
			data["initialized"] = a.Initialized;
			return new ApiReply { Data = data, Account = a };
		}
	}
}
