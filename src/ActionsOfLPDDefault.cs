/// <summary>
/// デコレータに付けるフック。要素の actions にクラス名で指定する(既定はこのクラスで何もしない)
/// </summary>
public class ActionsOfLPDDefault
{
	public LPDDefault LPD;

	public virtual void PreAction () {}
	// 生成物が届いた直後
	public virtual void OnLoad () {}
	public virtual void PostAction () {}
}
