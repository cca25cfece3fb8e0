/// <summary>
/// アセットバンドルの確認画面 (デバッグ用)。自前の読み込みは無い
/// </summary>
public class AssetBundleViewer : LocationDefault<AssetBundleViewer>
{
}
