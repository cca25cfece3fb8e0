// ILoadStreamUser.cs の using EnAssetBundle; が指す名前空間 (中に使う型はない)
namespace EnAssetBundle
{
	internal static class Placeholder
	{
	}
}
