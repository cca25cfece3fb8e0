// Part of the game-server stand-in (not the real server): how it writes JSON (UTF-8 text kept as
// is, no \u escapes for quotes or non-ASCII).
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameServer
{
	static class Json
	{
		public static readonly JsonSerializerOptions Options = new JsonSerializerOptions {
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};
	}
}
