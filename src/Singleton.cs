/// <summary>
/// MonoBehaviour ではないシングルトン。初回の GetInstance で生成し、ClearInstance で捨てる。
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T instance;

	public static T GetInstance()
	{
		if (instance == null) {
			instance = new T();
		}
		return instance;
	}

	public static void ClearInstance()
	{
		instance = null;
	}
}
