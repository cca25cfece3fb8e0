using System;

/// <summary>
/// The game's own crypt (key-based and XOR masking of hidden data).
/// Not in this build: the code's hidden strings and keys stay hidden, so both calls refuse.
/// </summary>
public static class PackUtility
{
	public static void cryptDataFromKey (bool encrypt, byte[] data, int offset, int length, string key, bool option)
	{
		throw new NotSupportedException ("PackUtility.cryptDataFromKey is not part of this build");
	}

	public static void cryptXOR (byte[] data, int offset, int length, uint seed)
	{
		throw new NotSupportedException ("PackUtility.cryptXOR is not part of this build");
	}
}
