// LoadStreamAccessManager.cs の using Space_Loader; が指す名前空間 (中に使う型はない)
namespace Space_Loader
{
	internal static class Placeholder
	{
	}
}
