/*
 * Loads tutorial scenes. After base.setParams fills the table, it rebuilds the static tutorialIds
 * from every row's id, in the order GetAll().Values yields them.
 */
using System.Linq;

/// <summary>
/// チュートリアルのストーリーシーン (Data/MstTutorial.json)。tutorialIds はその ID を順に並べたもの
/// (最初がオープニング、最後を初めて見たらチュートリアル終了)
/// </summary>
public class LoadJsons_MstTutorial : ILoadJsonUserDefault<MstTutorial>
{
	public static int[] tutorialIds;

	public override void setParams<T>(T val)
	{
		base.setParams(val);
		tutorialIds = GetAll().Values.Select(c => c.id).ToArray();
	}
}

[System.Serializable]
public class MstTutorial : ISetting
{
	public int id { get; set; }
}
