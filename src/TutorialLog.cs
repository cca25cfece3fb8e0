/// <summary>
/// Saved record of tutorial progress, read and rewritten as a whole by Account.
/// </summary>
public class TutorialLog : ISavedata {

	public TutorialLog(){}

	public int lastId { get; set; }

	public bool isFinish { get; set; }

	public int Step { get; set; }

	public int DecideCharID { get; set; }

	public bool isGetCard { get; set; }

	public bool isConvert { get; set; }
}
