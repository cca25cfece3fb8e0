/*
 * Tests walk the login path from the title and check it through the server's API log and account
 * data. A new player gets an account whose id, with the client's credentials, is saved, and
 * arrives in the tutorial. An expired session and an account flagged NeedFix are each recovered,
 * and each leaves a specific API order behind. A returning player first fails with a wrong
 * password and retries, gets the daily bonus and the changed bundles, and on a second login that
 * day skips the bonus and downloads only the bundle that changed. UntilState waits for the
 * background frame's main state to be of a given type.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>From the title to the tutorial (new player) or the lobby (returning player), and the rules they rest on.</summary>
public class LoginTests
{

	static void UntilState<T>(GameRun run)
	{
		run.Until(() => LocationEntityBase<BackGroundFrame>.getInstance().state is T, typeof(T).Name);
	}

	[Fact]
	public void NewPlayerGetsAnAccountSavedWithTheServersIdAndTheTutorial()
	{
		using (var run = new GameRun()) {
			run.TapTitle();
			UntilState<LLState_Tutorial>(run);
			var a = run.Server.State.Accounts.Single();
			// saved: the server's id with the client's own credentials, no session; Param adds the session
			var saved = new SaveGame("BackGroundFrame", LoaderSetting.instance.SAVEGAME_ACCOUNT).Read<LoginCheckparams>();
			Assert.Equal(a.GameuserId, saved.gameuser_id);
			Assert.Equal(a.Password, saved.password);
			Assert.Null(saved.session_key);
			Assert.Equal(a.GameuserId, Account.Param.gameuser_id);
			Assert.Equal(a.SessionKey, Account.Param.session_key);
			Assert.Equal(a.GameuserId, ParameterUserProfile.OwnerProfile.gameuserId);
			// The exact API order for a first start, from the endpoint lookup to the inventory.
			Assert.Equal(new[] { "GetApiEndpoint", "CreateAccount", "GetUserData", "GetInventoryList" }, run.Apis);
		}
	}

	[Fact]
	public void SessionErrorAndAccountNeedingFixAreRecoveredByTheirOwnBranches()
	{
		using (var run = new GameRun()) {
			run.TapTitle();
			UntilState<LLState_Tutorial>(run);
			string old = Account.Param.session_key;
			// Sessions are expired and the log cleared; the profile is nulled so the wait below
			// only passes on a profile read after this point.
			run.Server.State.ExpireSessions();
			run.Server.ClearRequests();
			ParameterUserProfile.OwnerProfile = null;
			OwnerProfileManager.Reload();
			run.Until(() => ParameterUserProfile.OwnerProfile != null, "profile read after a new login");
			// The first GetUserData fails on the expired session (result 10000), the client logs
			// in, then repeats GetUserData.
			Assert.Equal(new[] { "GetUserData", "Login", "GetUserData" }, run.Apis);
			Assert.Equal(10000, run.Server.Requests.First(r => r.Path == "/api/GetUserData").ResultCode);
			Assert.NotEqual(old, Account.Param.session_key);
			run.Until(() => LocationEntityBase<LoginCheck>.getInstance() == null, "login check closed");
			Assert.IsType<LLState_Tutorial>(LocationEntityBase<BackGroundFrame>.getInstance().state);

			// 40004 ACCOUNT_NEED_FIX: registered again with the saved credentials
			var a = run.Server.State.Accounts.Single();
			// NeedFix makes the next Login answer with 40004.
			a.NeedFix = true;
			run.Server.ClearRequests();
			// Forcing the login check state starts a new login, which ends back in the tutorial.
			BackGroundFrame.next_state = new LLState_LoginCheck();
			UntilState<LLState_LoginCheck>(run);
			UntilState<LLState_Tutorial>(run);
			Assert.Equal(new[] { "Login", "FixCreateAccount", "GetUserData", "GetInventoryList" }, run.Apis);
			// FixCreateAccount clears the flag and issues the session the client now holds.
			Assert.False(a.NeedFix);
			Assert.Equal(a.SessionKey, Account.Param.session_key);
		}
	}

	[Fact]
	public void ReturningPlayerLogsInGetsChangedBundlesTheBonusAndTheLobby()
	{
		// the server on a copy of the assets, so that the bundle list can change
		string root = Path.Combine(Path.GetTempPath(), "login-assets-" + System.Guid.NewGuid().ToString("N"));
		// The copy keeps the same relative paths as the original assets.
		foreach (string f in Directory.GetFiles(Application.dataPath, "*", SearchOption.AllDirectories)) {
			string to = Path.Combine(root, Path.GetRelativePath(Application.dataPath, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		try {
			using (var run = new GameRun(null, new GameServer.Server(root))) {
				run.TapTitle();
				UntilState<LLState_Tutorial>(run);
				Account.FinishTutorial();
				var a = run.Server.State.Accounts.Single();

				// back at the title with a wrong password: the dialog LoadJsonsNlib_ErrorCode names for 40000 (toTitle); its retry logs in
				string password = a.Password;
				// Only the server's password changes, so the saved one no longer matches and Login
				// answers 40000.
				a.Password = "changed";
				BackGroundFrame.next_state = new LLState_BootFrame(true);
				run.TapTitle();
				run.Until(() => DialogController.IsActiveDialog, "login failed dialog");
				Assert.Equal(40000, run.Server.Requests.Last(r => r.Path == "/api/Login").ResultCode);
				// The password is restored before the dialog's retry, so that retry succeeds.
				a.Password = password;
				run.Tap("BackGroundFrame/Dialog/window/yes");
				UntilState<LLState_LoginBonus>(run);
				run.Until("LoginBonus/bonus_list/bonus_1/stamp");
				run.Until(() => GameObject.Find("LoginBonus/LoginBonus/Label_message").GetComponent<UILabel>().text != "", "today's prize");
				// The day's bonus puts 1000 money on the server profile.
				Assert.Equal(1000, a.Profile.money);
				run.Tap("LoginBonus/LoginBonus/btn_ok");
				run.Until("Lobby_Home/home");
				Assert.Contains("/bundles/Standalone/Lobby", run.Server.Requests.Select(r => r.Path));

				// the next login the same day: no bonus, straight to the lobby; only the changed bundle is downloaded
				string list = Path.Combine(root, "Data", "AssetBundleList.xml");
				// Only Lobby's version changes, so only that bundle differs from the first
				// download.
				File.WriteAllText(list, File.ReadAllText(list).Replace("value=\"Lobby\" version=\"1\"", "value=\"Lobby\" version=\"2\""));
				run.Server.ClearRequests();
				BackGroundFrame.next_state = new LLState_BootFrame(true);
				run.TapTitle();
				UntilState<LLState_Lobby>(run);
				run.Until("Lobby_Home/home");
				// 110002 is the answer to a second bonus request on the same day, and no dialog
				// follows it.
				Assert.Equal(110002, run.Server.Requests.Single(r => r.Path == "/api/GetLoginBonus").ResultCode);
				Assert.False(DialogController.IsActiveDialog);
				var bundles = run.Server.Requests.Where(r => r.Path.StartsWith("/bundles/")).Select(r => r.Path).ToArray();
				Assert.Contains("/bundles/Standalone/Lobby", bundles);
				// Quest's bundle is unchanged and not fetched again.
				Assert.DoesNotContain("/bundles/Standalone/Quest", bundles);
			}
		} finally {
			// The copied assets are removed even when an assertion fails.
			Directory.Delete(root, true);
		}
	}
}
