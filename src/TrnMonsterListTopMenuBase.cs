/// <summary>
/// 所持モンスター一覧の上のメニュー：タイトル (Label_title)
/// </summary>
public class TrnMonsterListTopMenuBase : UIControllBase
{
	public void SetTitle(string title)
	{
		getWidget<UILabel>("Label_title").text = title;
	}
}
