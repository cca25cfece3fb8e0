/*
 * Holds the settings of one element of the location XML. UriElements copies each attribute into
 * the property of the same name and keeps the element itself in childcontent when it has child
 * elements. Most values, numbers and vectors included, are kept as strings; only isResources,
 * Destroy and ReqBGM_isLoop are bool. The class has no logic of its own.
 */
using System;
using System.Xml;

/// <summary>
/// ロケーション設定 XML の要素一つ分。XML の属性は同名のプロパティへ入る(UriElements)。
/// </summary>
[Serializable]
public class UriElementBase
{
	// 生成したオブジェクトの名前(デコレータはこの名前で見分ける)
	public string name { get; set; }
	public string resource { get; set; }
	// バンドルに有ればこちらを優先する名前
	public string resource_tryname { get; set; }
	public string assetbundle { get; set; }
	// 既存の子を使う時のパス
	public string find { get; set; }
	// "false" ならクローンせずアセットそのもの
	public string instantiate { get; set; }
	public bool isResources { get; set; }
	public bool Destroy { get; set; }
	public string include_parameter { get; set; }

	// "x,y,z"
	public string position { get; set; }
	public string rotation { get; set; }
	public string scale { get; set; }
	// デコレータ(ILoadPrefabsDecorator)のクラス名
	public string decorat { get; set; }
	// デコレータに付けるフック(ActionsOfLPDDefault)のクラス名
	public string actions { get; set; }

	public string Component { get; set; }
	public string SendMessage { get; set; }
	public string SendMessage_Parameter { get; set; }
	// "r, g, b, a"
	public string UISprite_Color { get; set; }
	public string LPDStopNowLoadingKey { get; set; }

	//サウンド
	public string ReqBGM { get; set; }
	public string ReqBGM_Intro { get; set; }
	public bool ReqBGM_isLoop { get; set; }
	public string ReqSE { get; set; }
	public string ReqSELoop { get; set; }
	public string ReqVoice { get; set; }
	public string StopAudio { get; set; }

	// 子要素を持つ時の XML ノード(子のローダーが読む)
	public XmlElement childcontent { get; set; }
}
