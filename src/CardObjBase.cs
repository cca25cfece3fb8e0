/// <summary>
/// 一覧のカード一枚：モンスターと表示
/// </summary>
public class CardObjBase
{
	public MonsterJoin monsterJoin;
	public UICardControll uiCardControll;
}
