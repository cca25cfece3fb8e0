using UnityEngine;

public class PlayerSetting_iOS : IPlayerSetting
{
	public override void execute ()
	{
		base.execute();

#if UNITY_IOS && !UNITY_EDITOR
        InAppPurchaseManager.GetInstance().Setup(GAME_ID, null);
#endif
    }
}
