/// <summary>
/// Stored profile data holding the leader model.
/// </summary>
public class OwnerProfileLog : ISavedata {
	/// <summary>
	/// Empty Constructor.
	/// Please Create instance and Assign.
	/// </summary>

	public OwnerProfileLog(){}

	public string LeaderModel { get; set; }
}
