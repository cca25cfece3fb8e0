// Part of the game-server stand-in (not the real server): accounts, sessions and profiles, kept in
// memory only. All access goes through ApiTable.Dispatch, which holds the state's lock.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>A player's profile, named as the client's UserProfile members.</summary>
	public sealed class PlayerProfile
	{
		public string nickname = "";
		public int level = 1;
		public int exp;
		public int money;             // in-game coins
		public int friendPoint;
		public int totalPaidPoint;    // stones
		public int awakePoint;
		public int totalLoginDate;    // distinct days with a login
		public int periodPaymentPrice;

		public JsonObject ToJson(string gameuserId)
		{
			return new JsonObject {
				["gameuserId"] = gameuserId,
				["nickname"] = nickname,
				["level"] = level,
				["exp"] = exp,
				["money"] = money,
				["friendPoint"] = friendPoint,
				["totalPaidPoint"] = totalPaidPoint,
				["awakePoint"] = awakePoint,
				["totalLoginDate"] = totalLoginDate,
				["periodPaymentPrice"] = periodPaymentPrice,
			};
		}
	}

	public sealed class UserAccount
	{
		public string GameuserId;
		public string AppId;
		public string Password;
		public bool Initialized;          // InitGame done
		public DateTime LastLoginDay;     // UTC date of the last login, for totalLoginDate
		public DateTime LoginBonusDay;    // UTC date of the last login bonus given
		public bool NeedFix;              // Login answers ACCOUNT_NEED_FIX until FixCreateAccount (a repaired account)
		public string SessionKey;
		public string SessionId;
		public string SessionId2;
		public DateTime SessionLastUsed;  // UTC; login or last valid request
		public readonly PlayerProfile Profile = new PlayerProfile();
		/// <summary>Owned monsters by inventory id (empty for a new account).</summary>
		public readonly Dictionary<string, JsonObject> Inventory = new Dictionary<string, JsonObject>();
	}

	public sealed class GameState
	{
		public readonly object Gate = new object();
		readonly Dictionary<string, UserAccount> byId = new Dictionary<string, UserAccount>(StringComparer.Ordinal);
		readonly Dictionary<string, UserAccount> byAppId = new Dictionary<string, UserAccount>(StringComparer.Ordinal);
		int nextId = 100001;

		/// <summary>How long a session lives without a request (checked at each request).</summary>
		public TimeSpan SessionLifetime = TimeSpan.FromHours(1);

		/// <summary>Now, as the state sees it (tests may replace it to age sessions).</summary>
		public Func<DateTime> Clock = () => DateTime.UtcNow;

		public IReadOnlyCollection<UserAccount> Accounts { get { lock (Gate) return new List<UserAccount>(byId.Values); } }

		public UserAccount Find(string gameuserId)
		{
			UserAccount a;
			lock (Gate) return gameuserId != null && byId.TryGetValue(gameuserId, out a) ? a : null;
		}

		public UserAccount FindByAppId(string appId)
		{
			UserAccount a;
			lock (Gate) return appId != null && byAppId.TryGetValue(appId, out a) ? a : null;
		}

		public UserAccount Create(string appId, string password)
		{
			lock (Gate) {
				var a = new UserAccount { GameuserId = (nextId++).ToString(), AppId = appId, Password = password };
				byId[a.GameuserId] = a;
				byAppId[appId] = a;
				return a;
			}
		}

		/// <summary>A new session for the account (the old one stops working) and a login day counted.</summary>
		public void Login(UserAccount a)
		{
			lock (Gate) {
				DateTime now = Clock();
				a.SessionKey = Token();
				a.SessionId = Token();
				a.SessionId2 = Token();
				a.SessionLastUsed = now;
				if (a.LastLoginDay != now.Date) {
					a.LastLoginDay = now.Date;
					a.Profile.totalLoginDate++;
				}
			}
		}

		/// <summary>
		/// 0 when gameuser_id and session_key name a live session (which is then renewed), else the
		/// session error code: 10000 INVALID_SESSION (unknown user, no session, expired),
		/// 10002 INVALID_SESSION_KEY (another key than the current one).
		/// </summary>
		public int CheckSession(string gameuserId, string sessionKey, out UserAccount account)
		{
			lock (Gate) {
				account = Find(gameuserId);
				if (account == null || account.SessionKey == null || string.IsNullOrEmpty(sessionKey)) {
					account = null;
					return ErrorCodes.INVALID_SESSION;
				}
				DateTime now = Clock();
				if (now - account.SessionLastUsed > SessionLifetime) {
					account.SessionKey = null;
					account = null;
					return ErrorCodes.INVALID_SESSION;
				}
				if (account.SessionKey != sessionKey) {
					account = null;
					return ErrorCodes.INVALID_SESSION_KEY;
				}
				account.SessionLastUsed = now;
				return 0;
			}
		}

		/// <summary>Ends every session: the next request of each client gets INVALID_SESSION.</summary>
		public void ExpireSessions()
		{
			lock (Gate) {
				foreach (var a in byId.Values) a.SessionKey = null;
			}
		}

		static string Token()
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
		}
	}
}
