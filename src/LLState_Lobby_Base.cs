/*
 * Base for lobby states. Execute runs the base behavior, then adds an OnLoaded handler that
 * deactivates the loaded screen unless the constructor got startup_setactive true.
 */
using System;

/// <summary>
/// ロビーのタブ (LLState_Lobby の追加ステート)。startup_setactive が false なら読み終えた画面を隠しておく
/// </summary>
public class LLState_Lobby_Base<T> : LLState_Base<T> where T : LocationEntityBase<T>
{
	bool startup_setactive;

	public LLState_Lobby_Base(bool startup_setactive = false) : base()
	{
		this.startup_setactive = startup_setactive;
	}

	public override void Execute()
	{
		base.Execute();
		location_hundler.OnLoaded += () => {
			if (!startup_setactive) { callNonActive(); }
		};
	}
}
