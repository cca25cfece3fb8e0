using System.Collections;

/// <summary>
/// BackGroundFrame がコルーチンとして回し続けるメインフレームのタスク
/// </summary>
public interface IMainframeUpdateTask
{
	IEnumerator play(object[] args = null);
}
