/*
 * Abstract base with only a protected constructor and a key enum of seven names.
 */
using UnityEngine;

public abstract class UriOfBase
{
	protected UriOfBase() { }

	public enum key
	{
		elements,
		position,
		rotation,
		scale,
		name,
		basedir,
		decorat,
	}
}
