using UnityEngine;

/// <summary>
/// ローダー設定の処理：通信先の URL、プラットフォーム名、アセットバンドルの取り方。
/// 通信先は LoaderSetting.instance.server_url から作り、エンドポイント API (LoadJsons_ApiEndPoint)
/// の応答が来たらその値に置き換える。
/// API : {Api}{name}、データ : {Data}{name}.json / {Data}{pathType}/{name}.xml、
/// アセットバンドル : {Bundles}{platform}/{name}
/// </summary>
public static class LoaderSetting_Method
{
	public class UrlTarget
	{
		public string server;
		public string Api;
		public string Data;
		public string Bundles;
		public UrlTarget(string s)
		{
			server = s;
			s = s.TrimEnd('/');
			Api = s + "/api/";
			Data = s + "/data/";
			Bundles = s + "/bundles/";
		}
	}

	static UrlTarget _urltarget;
	/// <summary>
	/// server_url が変わったら (別のサーバーを指したら) 作り直す
	/// </summary>
	public static UrlTarget urltarget_instance
	{
		get {
			if (_urltarget == null || _urltarget.server != LoaderSetting.instance.server_url) {
				_urltarget = new UrlTarget(LoaderSetting.instance.server_url);
			}
			return _urltarget;
		}
		set { _urltarget = value; }
	}

	// アセットバンドルをサーバーからダウンロードする (リストもサーバーから読む)
	public static bool IS_RELEASE_BUNDLE = true;

	public static string getApiPath(string name, LoaderSetting.pathType type)
	{
		UrlTarget u = urltarget_instance;
		switch (type) {
		case LoaderSetting.pathType.Api:
			return u.Api + name;
		case LoaderSetting.pathType.AssetBundle:
			return u.Bundles + getPlatformName() + "/" + name;
		case LoaderSetting.pathType.Json:
			return u.Data + name + ".json";
		case LoaderSetting.pathType.AssetBundleList:
			return u.Data + name + ".xml";
		default:
			return u.Data + type + "/" + name + ".xml";
		}
	}

	/// <summary>
	/// CRC_{platform} 属性とバンドルの URL に使う
	/// </summary>
	public static string getPlatformName()
	{
		switch (Application.platform) {
		case RuntimePlatform.Android: return "Android";
		case RuntimePlatform.IPhonePlayer: return "iOS";
		default: return "Standalone";
		}
	}

	/// <summary>
	/// バンドルの中のテキスト (TextAsset) を JSON として渡す前に BOM を落とす
	/// </summary>
	public static string GetWWWText(string text)
	{
		return text != null ? text.TrimStart('\uFEFF') : null;
	}

	/// <summary>
	/// リリースでは Unity のキャッシュ付きダウンロード (LoadAssetBundles_WWWContaints)、
	/// 開発では毎回取得する LoadAssetBundles_Containts
	/// </summary>
	public static bool isDLFromServerAssetBundle(string name)
	{
		return IS_RELEASE_BUNDLE;
	}

	/// <summary>
	/// デバッグ出力 (送信内容・応答の本文) はテキストの通信だけ
	/// </summary>
	public static bool isLoadStreamingDebugType(WWWFactory factory)
	{
		return factory.streamtype != LoaderSetting.pathType.AssetBundle;
	}
}
