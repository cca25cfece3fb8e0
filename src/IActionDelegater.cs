/// <summary>
/// ActionCoroutineInprementBase のアクションの前後に呼ばれるフック。action はアクション名(ActionOfIn など)
/// </summary>
public abstract class IActionDelegater
{
	public virtual void preAction (string action) {}
	public virtual void postAction (string action) {}
}
