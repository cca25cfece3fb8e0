/// <summary>
/// 所持モンスター (trn) とそのマスタ (mst) の組
/// </summary>
public class MonsterJoin
{
	public MstMonster mst;
	public TrnMonster trn;
}
