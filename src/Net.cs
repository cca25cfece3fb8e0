// LLState_Lobby.cs の using Net; が指す名前空間 (中に使う型はない)
namespace Net
{
	internal static class Placeholder
	{
	}
}
