/*
 * Uses the base settings unchanged: frame rate and asset cache limits.
 */
using UnityEngine;

public class PlayerSettingStandalone : IPlayerSetting
{
}
