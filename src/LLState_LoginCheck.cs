/*
 * Logs in, or creates the account, once the LoginCheck location is loaded, and waits for that
 * loader to finish without error. In recovery mode it then only runs execute_action. Otherwise it
 * reloads the profile and monsters, then opens the asset bundle check, whose callback picks the
 * tutorial or the login bonus as the next state.
 */
using System;

/// <summary>
/// ログインチェック (LoginCheck ロケーション)。アカウントがなければ作り、あればログインしてセッションを Account に入れる
/// (40004 ならアカウントを登録し直す)。その後プロフィールと所持モンスターを読み、アセットバンドルを確かめて
/// (LLState_AssetBundleWaiting) チュートリアルかログインボーナスへ。
/// セッションエラーの復帰 (toLogin) では forceOpen で追加ステートとして開かれ、ログインしたら execute_action を呼ぶ
/// </summary>
public class LLState_LoginCheck : LLState_Base<LoginCheck>
{
	public bool isForceOpen;
	public Action execute_action;

	public LLState_LoginCheck(bool forceOpen = false) : base()
	{
		isForceOpen = forceOpen;
		callback += () => {
			// On a 40004 answer a FixCreateAccount loader is added to the same object, and that
			// loader is the one waited on.
			ILoadStreamUser login = location_instance.GetComponent<ILoadStreamUser>();
			if (login.response_container.result_code == 40004) {
				login = location_instance.AddComponent<LoadJsons_FixCreateAccount>();
			}
			// 失敗はエラーのダイアログに任せる (リトライで読めればここから続く)
			QueboxCollection.createQueboxAndAddQue("LLState_LoginCheck." + GetHashCode(), () => login.isLoaded() && login.error == null, OnLogin);
		};
	}

	void OnLogin()
	{
		// In recovery mode the profile, monster and bundle steps are skipped, so execute_action
		// must be set before the login completes.
		if (isForceOpen) {
			execute_action();
			return;
		}
		OwnerProfileManager.Reload();
		MonsterManager.Reload();
		// このプロセスでまだ読んでいないバンドルもあるので、リストの全部を確かめる (変わったものだけダウンロード)
		BackGroundFrame.additive_state = new LLState_AssetBundleWaiting(() => {
			// The cast gives both branches a common type for the conditional.
			BackGroundFrame.next_state = Account.IsTutorial ? (ILocationLoaderOnState)new LLState_Tutorial() : new LLState_LoginBonus();
		}, null, true);
	}
}
