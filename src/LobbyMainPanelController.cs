/// <summary>
/// ロビーのメインパネル。タブを切り替えた時にパネルが動く時間 (秒) [0]:入る [1]:出る
/// </summary>
public static class LobbyMainPanelController
{
	public static float[] tween_movetime = { 0.3f, 0.3f };
}
