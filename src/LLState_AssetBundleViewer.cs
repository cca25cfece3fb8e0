/// <summary>
/// Viewer state whose back button queues a switch to the boot state.
/// </summary>
public class LLState_AssetBundleViewer : LLState_Base<AssetBundleViewer>
{
	public LLState_AssetBundleViewer () : base()
	{
	}

	#region IExecuteState overrides

	public override void OnBackButton () {
		BackGroundFrame.next_state = new LLState_BootFrame ();
	}
	#endregion
}
