using System;

/// <summary>
/// 条件が続く間だけ回すループの回数制限。一回の Next が一周(普通は一フレーム)。
/// max が 0 なら制限なし。
/// </summary>
public class TryLoop
{
	// 既定の上限。30fps で 20 分、通信の待ちで切れることがないように大きく取る
	public static readonly int DEFAULT_MAX = 36000;

	private int max;
	private Func<bool> method = () => false;
	public int count { get; private set; }

	public TryLoop() : this(DEFAULT_MAX) {}
	public TryLoop(int max)
	{
		this.max = max;
	}

	public TryLoop setMethod(Func<bool> func)
	{
		method = func;
		return this;
	}

	/// <summary>
	/// 条件が true で上限に達していなければ true
	/// </summary>
	public bool Next()
	{
		if (!method()) {
			return false;
		}
		count++;
		if (max > 0 && count > max) {
			Debug.LogWarning("TryLoop Maximum! ...{0}", max);
			return false;
		}
		return true;
	}
}
