/// <summary>
/// キューに積まれる処理
/// </summary>
public interface IQueEntity
{
	void Execute();
}
