// Part of the game-server stand-in (not the real server): the daily login bonus. The sheet is
// Data/LoginBonus.json ({"bonus_prize_list":[{"stamp","category","itemId","num"}…]}); the day's stamp
// follows the account's login days, and its prizes are given once a day.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class LoginApis
	{
		public static void Register(ApiTable t)
		{
			t.Add("GetLoginBonus", true, GetLoginBonus);
		}

		/// <summary>
		/// Out: the sheet with now_stamp_number (1 on the first login day, then cycling), friendPoint
		/// and helpNum (0: no helper records in this stand-in). Once a day; later that day
		/// GAME_NO_LOGIN_BONUS.
		/// </summary>
		static ApiReply GetLoginBonus(ApiRequest r)
		{
			UserAccount a = r.Account;
			DateTime today = r.State.Clock().Date;
			if (a.LoginBonusDay == today) return ApiReply.Error(ErrorCodes.GAME_NO_LOGIN_BONUS);
			var sheet = (JsonObject)Files.ReadJson(r.Server, "LoginBonus");
			var prizes = sheet["bonus_prize_list"].AsArray();
			int stamp = (Math.Max(a.Profile.totalLoginDate, 1) - 1) % prizes.Max(p => (int)p["stamp"]) + 1;
			foreach (var p in prizes.Where(p => (int)p["stamp"] == stamp)) Give(a.Profile, (int)p["category"], (int)p["num"]);
			a.LoginBonusDay = today;
			sheet["now_stamp_number"] = stamp;
			sheet["friendPoint"] = 0;
			sheet["helpNum"] = 0;
			return ApiReply.Ok(sheet);
		}

		/// <summary>Prize kinds (the client's PrizeData.prize_type) kept in the profile; the others are not kept here.</summary>
		static void Give(PlayerProfile p, int category, int num)
		{
			switch (category) {
				case 2: case 3: p.totalPaidPoint += num; break;   // stone, payed_stone
				case 4: p.friendPoint += num; break;
				case 5: p.money += num; break;                    // point
				case 7: p.awakePoint += num; break;
			}
		}
	}
}
