using UnityEngine;

/// <summary>
/// Dungeon record settings screen. Its label is one of its messages, so the screen is built only
/// once they have loaded (on every open).
/// </summary>
public class Lobby_DungeonRecSetting : Lobby_Basic<Lobby_DungeonRecSetting>
{
	public override void AutoComponentPreAction()
	{
		base.AutoComponentPreAction();
		Messages.table(name);
	}

	public override bool AutoComponentPreActionFinished()
	{
		return base.AutoComponentPreActionFinished() && Messages.isLoaded(name);
	}
}
