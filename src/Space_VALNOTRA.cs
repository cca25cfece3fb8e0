// ILoadStreamUser.cs, LoadStreamAccessManager.cs の using Space_VALNOTRA; が指す名前空間 (中に使う型はない)
namespace Space_VALNOTRA
{
	internal static class Placeholder
	{
	}
}
