/// <summary>
/// Abstract base for lobby screens that only supplies LocationDefault's type argument, which must
/// be a class.
/// </summary>
public abstract class Lobby_Basic<T> : LocationDefault<T>
	where T : class
{
	protected Lobby_Basic()
	{
	}
}
