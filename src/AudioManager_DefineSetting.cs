/*
 * Keeps the audio settings in a singleton. Five tables keyed by AudioManager2.eKind give each of
 * BGMIntro, BGM, SE, SELoop and Voice a count, an asset bundle name from LoaderSetting, a
 * coroutine name, a base volume and a custom volume. A further table lists the common sound names.
 * Every keyed table covers the same five kinds, so indexing one with any of those kinds finds an
 * entry, while a kind missing from a table would make its indexer throw KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager_DefineSetting : Singleton<AudioManager_DefineSetting>
{
    /// <summary>
    /// This field is readonly and assigned only in the constructor below. The dictionaries are
    /// plain public fields that any caller can replace or edit.
    /// </summary>
    public readonly string assetBundleCmn;

    /// <summary>
    /// 共通SEリスト
    /// </summary>
    public Dictionary<string, string> mCmnSoundList = new Dictionary<string,string>() {
        { "se_v_titlecall_01", string.Empty },
        { "se_v_titlecall_02", string.Empty },
        { "bgm_Title_into", string.Empty },
        { "bgm_Title_loop", string.Empty },
        { "se_GameStart", string.Empty },
        
        { "se_Accept", string.Empty },
        { "se_Cancel", string.Empty },
        { "se_Click", string.Empty },
    };

    public Dictionary<AudioManager2.eKind, int> mAudioNumList = new Dictionary<AudioManager2.eKind, int>() {
        { AudioManager2.eKind.BGMIntro, 1 },
        { AudioManager2.eKind.BGM, 1 },
        { AudioManager2.eKind.SE, 8 },
        { AudioManager2.eKind.SELoop, 4 },
        { AudioManager2.eKind.Voice, 10 }
    };

    /// <summary>
    /// BGMIntro maps to the same bundle name as BGM, and SELoop to the same name as SE.
    /// </summary>
    public Dictionary<AudioManager2.eKind, string> mBundleNameList = new Dictionary<AudioManager2.eKind, string>() {
        { AudioManager2.eKind.BGMIntro, LoaderSetting.sound_asset_bgm },
        { AudioManager2.eKind.BGM, LoaderSetting.sound_asset_bgm },
        { AudioManager2.eKind.SE, LoaderSetting.sound_asset_se },
        { AudioManager2.eKind.SELoop, LoaderSetting.sound_asset_se },
        { AudioManager2.eKind.Voice, LoaderSetting.sound_asset_voice }
    };

    /// <summary>
    /// These names are plain strings, so the compiler does not tie them to any method.
    /// </summary>
    public Dictionary<AudioManager2.eKind, string> mCoroutineNameList = new Dictionary<AudioManager2.eKind, string>() {
        { AudioManager2.eKind.BGMIntro, "PlayBGMIntro" },
        { AudioManager2.eKind.BGM, "PlayBGM" },
        { AudioManager2.eKind.SE, "PlaySE" },
        { AudioManager2.eKind.SELoop, "PlaySELoop" },
        { AudioManager2.eKind.Voice, "PlayVoice" }
    };

    /// <summary>
    /// Music starts at 0.25, effects at 0.35 and Voice at 1.0, while mCustomVolumeList below holds
    /// a separate per-kind value set to 1.0 for every kind.
    /// </summary>
    public Dictionary<AudioManager2.eKind, float> mBaseVolumeList = new Dictionary<AudioManager2.eKind, float>() {
        { AudioManager2.eKind.BGMIntro, 0.25f },
        { AudioManager2.eKind.BGM, 0.25f },
        { AudioManager2.eKind.SE, 0.35f },
        { AudioManager2.eKind.SELoop, 0.35f },
        { AudioManager2.eKind.Voice, 1.0f }
    };

    public Dictionary<AudioManager2.eKind, float> mCustomVolumeList = new Dictionary<AudioManager2.eKind, float>() {
        { AudioManager2.eKind.BGMIntro, 1.0f },
        { AudioManager2.eKind.BGM, 1.0f },
        { AudioManager2.eKind.SE, 1.0f },
        { AudioManager2.eKind.SELoop, 1.0f },
        { AudioManager2.eKind.Voice, 1.0f }
    };

    public AudioManager_DefineSetting()
    {
        assetBundleCmn = "UI_Preload";
    }
}
