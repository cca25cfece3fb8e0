/*
 * Serializable bag of settable properties for a scene element: character stats, effect names,
 * capsule shape, camera overrides, viewport and dialog names, and a cut-in id. The constructor
 * sets only hitpoint and st_damage_rateing to 1, so every other number or flag declared here
 * starts at 0 or false and every string at null until it is assigned.
 */
using UnityEngine;
using System;

[Serializable]
public class UriElement : UriElementBase
{
	public UriElement() {
		// An element that never sets hitpoint still has 1 rather than 0.
		hitpoint  = 1;
		// st_damage_rateing starts at 1, while st_offence, st_defence, st_attribute and
		// st_critical stay 0.
		st_damage_rateing = 1;
	}

	//ローカルでは　自動で追加させる処置はさせない、かつ、AspectUtilityをアタッチしない。
	public bool Dont_Animator_Controll {
		get; set;
	}
	public bool Dont_Attach_AspectUtility {
		get; set;
	}

    // 魔法詠唱 ※現在未使用
    public string seq { get; set; }
    /// <summary>
    /// The seq_time and seq_value pair is declared next to seq and also starts at 0 and null.
    /// </summary>
    public float seq_time { get; set; }
    public string seq_value { get; set; }

    // クエストパーツ
    public string inventoryId { get; set; }

    // クエストパラメータ
    public int level { get; set; } // キャラクターのレベル
 
    // グループパラメータ
    public int group_num { get; set; }

    // パーツパラメータ
    // 現在は未使用だが、使う機会があれば使うかもしれない。 
    // <parts id="enemy_04" type="0" position="-2.300,0.000,0" rotation="0,-45,0" is_boss="0" is_rand="0" icon="" />
    public bool is_boss { get; set; }
    public bool is_rand { get; set; }
    public string icon { get; set; } // アイコン用の画像ファイルパス（パーツ側に持たせるものではないかも、、、）

    // キャラクターパラメータ
    // <character id="honooridine_001" style="honooridine" type="player" attackstyle="normalattack_1" ... />
    public string attackstyle { get; set; }
	public string skillstyle { get; set; }
    public string style { get; set; }
    public string enemytype { get; set; }
    public string attacktype { get; set; }

    // キャラクター：カプセルパラメータ
    // <character ... capsule_radius="1.8" capsule_height="4.7" capsule_center="1.6" />
    // ※ちゃんと使われていないから場合によってはどうなるかわからない。
    public float capsule_radius { get; set; }
    public float capsule_height { get; set; }
    public float capsule_center { get; set; }

    // ゲーム要素パラメータ
    // <character ... hitpoint="18" damage_waittime="0.3" death_waittime="1.7" attack_reload="0.8" />
    public int hitpoint { get; set; }
	public int skillpoint { get; set; }
    public float damage_waittime { get; set; }
    public float death_waittime { get; set; }
    public float attack_reload { get; set; }

    // キャラクター：キャラクター攻撃演出パラメータ
    // <character ... fx_attack="kompeito" fx_death="death1" fx_attack_type="dir" fx_totarget="1" fx_ontarget="0" />
    // ※現在このままつかうことはあまりない
    public string fx_attack { get; set; }
    public string fx_death { get; set; }
    public string fx_attack_type { get; set; }
    public bool fx_totarget { get; set; }
    public bool fx_ontarget { get; set; }




    //コンボ対象
    public int st_damage_rateing { get; set; }
    public int st_offence { get; set; }
    public int st_defence { get; set; }
    public int st_attribute { get; set; }
    public int st_critical { get; set; }




    // カメラ上書き設定（キャラクター）
    // xmlの記述は現在ない。必要になったら再実装するかもしれない。（カメラ動です全体の見直しも含めて）
    public int orthographic { get; set; }
    public float side { get; set; }
    public float distance { get; set; }
    public float height { get; set; }
    public float positionDamping { get; set; }
    public float rotationDamping { get; set; }
    public float diffSpeed { get; set; }
    public float nearClipPlane { get; set; }
    public float farClipPlane { get; set; }
    public int fieldOfView_s { get; set; }
    public int fieldOfView_m { get; set; }
    public int fieldOfView_l { get; set; }
    public float orthographicSize_s { get; set; }
    public float orthographicSize_m { get; set; }
    public float orthographicSize_l { get; set; }

    //覆いかぶせるビューポート
    public string viewportname { get; set; }

    //共有プレハブ対応
    public string sortDialogName { get; set; }
    public string filterDialogName { get; set; }
    
    /// <summary>
    /// CutinID and balloon are plain strings with no default, so both are null unless assigned.
    /// </summary>
    public string  CutinID { get; set; }

	public string balloon { get; set; }
}
