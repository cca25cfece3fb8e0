/*
 * Sound player location relying only on its generic base behaviour.
 */
using UnityEngine;

public class SoundPlayer : LocationDefault<SoundPlayer>{
	public SoundPlayer (){}
}
