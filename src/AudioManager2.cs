/*
 * Tracks sound requests by kind. Each request becomes the latest name for its kind and is logged
 * with a bundle name. That name is the bundle argument if given, otherwise the common bundle for
 * names in the common list, otherwise the bundle set for that kind. Stop calls remove the matching
 * kinds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンドの管理。
/// This player has no sound device: requests are not played, they are recorded in playing (kind -> name) and logged.
/// </summary>
public class AudioManager2 : SystemBase<AudioManager2>
{
	public enum eKind { BGMIntro, BGM, SE, SELoop, Voice }

	// 種類毎に最後に要求された音(止めると消える)
	public Dictionary<eKind, string> playing = new Dictionary<eKind, string> ();
	public bool isBGMLoop;

	void request (eKind kind, string name, string bundle)
	{
		AudioManager_DefineSetting def = Singleton<AudioManager_DefineSetting>.GetInstance ();
		// A new request of the same kind replaces the previous name.
		playing [kind] = name;
		Debug.Log ("AudioManager2 {0} : {1} ({2})", kind, name, bundle ?? (def.mCmnSoundList.ContainsKey (name) ? def.assetBundleCmn : def.mBundleNameList [kind]));
	}

	public void StopAndPlayBGM (string name, bool loop, int fadeframe, string intro, string bundle)
	{
		// Stopping first clears any earlier intro, so a BGM without an intro leaves no old
		// BGMIntro entry behind.
		StopBGM (0);
		if (intro != null) {
			request (eKind.BGMIntro, intro, bundle);
		}
		request (eKind.BGM, name, bundle);
		isBGMLoop = loop;
	}

	public void ReqBGM (string name, bool loop, string intro)
	{
		// Uses a fixed 60-frame fade and the default bundle choice.
		StopAndPlayBGM (name, loop, 60, intro, null);
	}

	/// <summary>
	/// 戻り値は SE の長さ(秒)。音が無いので 0
	/// </summary>
	public float ReqSE (string name, string bundle = null)
	{
		request (eKind.SE, name, bundle);
		return 0f;
	}

	public void ReqSELoop (string name, string bundle)
	{
		request (eKind.SELoop, name, bundle);
	}

	public void ReqVoice (string name, string bundle, object option = null)
	{
		request (eKind.Voice, name, bundle);
	}

	public void StopBGM (float fadetime)
	{
		playing.Remove (eKind.BGMIntro);
		playing.Remove (eKind.BGM);
	}

	public void StopSE ()
	{
		playing.Remove (eKind.SE);
	}

	public void StopSELoop ()
	{
		playing.Remove (eKind.SELoop);
	}

	public void StopAll ()
	{
		playing.Clear ();
	}
}
