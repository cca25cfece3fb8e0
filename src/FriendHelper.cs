/// <summary>
/// フレンドの助っ人の記録。ログインボーナスの画面で入れ、ホームで一度だけ見せる (isChecked)
/// </summary>
public class FriendHelper
{
	public class Data
	{
		public int friendPoint;	// 助っ人で貰ったフレンドポイント
		public int helpNum;		// 助っ人に使われた回数
		public bool isChecked;
	}

	public static Data data = new Data();
}
