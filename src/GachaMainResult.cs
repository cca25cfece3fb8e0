using System.Collections.Generic;

/// <summary>
/// ガチャ実行 (GachaMain) の結果：引いたモンスター（インベントリに入った順）
/// </summary>
[System.Serializable]
public class GachaMainResult
{
	public List<TrnMonster> gachaResult;
}
