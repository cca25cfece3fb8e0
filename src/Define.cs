/*
 * Collects game-wide settings as static readonly fields. They cover scene-switch defaults, loading
 * and game-start timings, Resources folder paths, object tags, layer numbers, the reference screen
 * size, text formats and layout for dialogs and messages, and deck, rebirth and evolution limits.
 * Because the fields are static readonly rather than const, callers read them from this class at
 * run time instead of having the values copied into their own code.
 */
using UnityEngine;

public static class Define
{
	/// <summary>
	/// タイミングなくシーンを切り替える場合に使用する
	/// </summary>
	public static readonly int _default_categ_number = 1;
	public static readonly int _default_stage_number = 1;

	/// <summary>
	/// loginBootの時間精製の時に使用(ローディング画面の再生時間)
	/// </summary>
	public static readonly float[] _boot_scene_time_collection = new float[]{
		0.5f,
		1.0f,
		0.5f,
		0.0f,
		0.8f,
	};

	/// <summary>
	/// Resourcesフォルダ内にある
	/// </summary>
	public static readonly string _folder_character = "Prefabs/Enemy";
	public static readonly string _folder_effect = "Prefabs/Effect/mm";
	/// <summary>
	/// The sound path points at a BGM subfolder, while the character and effect paths sit under
	/// Prefabs.
	/// </summary>
	public static readonly string _folder_sound = "Sound/BGM";
	
	/// <summary>
	/// プレイヤータグ
	/// </summary>
	public static readonly string _tag_players = "Players";

	/// <summary>
	/// エネミータグ
	/// </summary>
	public static readonly string _tag_enemys = "Enemys";
	
	/// <summary>
	/// スクリプトから呼び出すため名前を保存
	/// </summary>
	public static readonly string _setting_common = "common";
	
	/// <summary>
	/// モンスターレイヤー
	/// </summary>
	public static readonly int _layer_Layer3D = 9;

	/// <summary>
	/// 背景レイヤー(基本表示しない)
	/// UIのデフォルト
	/// </summary>
	public static readonly int _layer_UIBack = 10;
	
	/// <summary>
	/// スクリーンレイヤー
	/// </summary>
	public static readonly int _layer_Screen = 20;

	/// <summary>
	/// マップレイヤー(マップデータ)
	/// </summary>
	public static readonly int _layer_Map = 21;

	/// <summary>
	/// フィールドレイヤー
	/// </summary>
	public static readonly int _layer_Field = 22;

	/// <summary>
	/// カットインレイヤー
	/// </summary>
	public static readonly int _layer_Cutin = 23;
	
	/// <summary>
	/// スクリーン最大高さ(オルソの0点から見た場合)
	/// </summary>
	public static readonly int screen_manualHeight = 800;

	/// <summary>
	/// スクリーン最大幅(オルソの0点から見た場合)
	/// </summary>
	public static readonly int screen_manualWidth = 600;
	
	/// <summary>
	/// 切替テロップのアルファ値
	/// </summary>
	public static readonly float _telop_alpha_offscreen = 0.7f;
	
	/// <summary>
	/// ゲームスタートのタイマー調整
	/// </summary>
	public static readonly float[] _gamestart_timers = 
	{
		2.0f,
		1.0f,
		3.5f,
		3.0f,
	};

	/// <summary>
	/// ダイアログのテキスト
	/// </summary>
	public static readonly string _dialog_head_text = "Information";
	/// <summary>
	/// Both formats are a bare {0}, so string.Format with either one returns its argument
	/// unchanged.
	/// </summary>
	public static readonly string _dialog_head_message_format = "{0}";
	public static readonly string _dialog_message_format = "{0}";
	public static readonly int _dialog_margin_height = 50;
	public static readonly int _dialog_margin_width  = 100;
	/// <summary>
	/// Dialogs allow 10 lines, while the information messages below allow 4.
	/// </summary>
	public static readonly int _dialog_maxLineCount = 10;
	
	/// <summary>
	/// インフォメーションのテキスト
	/// </summary>
	public static readonly string _information_message_format = "[6d6d6d]{0}";
	/// <summary>
	/// Unlike the dialog format, this one places a bracketed prefix before the message placeholder.
	/// </summary>
	public static readonly int _information_margin_height = 0;
	public static readonly int _information_margin_width  = 100;
	public static readonly int _information_maxLineCount = 4;
	public static readonly float _information_message_closetime = 3.0f;
	
	/// <summary>
	/// ロビーインフォメーションのテキスト
	/// </summary>
	public static readonly string _lobby_information_message_format = "{0}";
	/// <summary>
	/// Lobby messages use the same margins, line limit and close time as the information settings,
	/// but their format has no prefix.
	/// </summary>
	public static readonly int _lobby_information_margin_height = 0;
	public static readonly int _lobby_information_margin_width  = 100;
	public static readonly int _lobby_information_maxLineCount = 4;
	public static readonly float _lobby_information_message_closetime = 3.0f;

	/// <summary>
	/// Twitter連携
	/// </summary>
	public static readonly string _twitter_key = "YOUR_TWITTER_CONSUMER_KEY";
	public static readonly string _twitter_secret = "YOUR_TWITTER_CONSUMER_SECRET";

	// デッキ編成で設定可能な上限数
	public static readonly int _deck_unit_num = 3;
	/// <summary>
	/// A raid deck holds 7 units, against 3 in a normal deck.
	/// </summary>
	public static readonly int _deck_raidunit_num = 7;
	
	// リバースが何回できるかを定義する
	public static readonly int _rebirth_max = 4;

	// 進化素材の個数
	public static readonly int _evolution_material_max = 5;
}
