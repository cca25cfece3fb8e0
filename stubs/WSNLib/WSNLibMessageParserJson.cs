// Stand-in for WSNLibMessageParserJson of WSNLib, the game's WebSocket client library (not in the
// sources): JSON of public fields and properties; deserialize gives null/default on bad input.
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace RALNORA_Network
{
	public interface IWSNLibMessageParser
	{
		T deserialize<T>(string text);
		string serialize<T>(T data);
	}
}

public class WSNLibMessageParserJson : RALNORA_Network.IWSNLibMessageParser
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions {
		IncludeFields = true,
		NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
	};

	public T deserialize<T>(string text)
	{
		try {
			return JsonSerializer.Deserialize<T>(text, options);
		} catch (Exception) {
			return default(T);
		}
	}

	public string serialize<T>(T data)
	{
		return JsonSerializer.Serialize(data, options);
	}
}
