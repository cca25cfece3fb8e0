/*
 * Retries a send callback at a fixed interval until a finish callback reports done or the send
 * budget is spent. The owner calls retryUpdate each frame and reads isFinished, which covers both
 * success and failure.
 */
using UnityEngine;

public class WSRetryUnit
{
	///<summary>送信処理</summary>
	public System.Func<bool> onSend;
	///<summary>LSでの送信完了判定用</summary>
	public System.Func<bool> isFinish;

	///<summary>送信完了が確認できたかどうか</summary>
	public bool mIsConfirm { get; set; }
	///<summary>リトライ回数がオーバーしているかどうか</summary>
	public bool mIsFailed { get; set; }
	///<summary>タイマー値</summary>
	public float mRetryTimer { get; set; }
	///<summary>リトライ回数</summary>
	public int mRetryCount { get; set; }
	///<summary>リトライインターバル</summary>
	public float mRetryInterval { get; set; }
	///<summary>リトライ回数の最大値</summary>
	public int mRetryCountMax { get; set; }

	public bool isFailed{ get{ return mIsFailed; } }
	public bool isFinished{ get{ return mIsConfirm || mIsFailed; } }

	/// <summary>
	/// リトライ単位
	/// </summary>
	/// <param name="retryInterval">リトライ間隔</param>
	/// <param name="maxRetry">送信試行回数の最大値</param>
	/// <param name="sendDelegate">送信用の関数</param>
	/// <param name="finishDelegate">送信完了条件式</param>
	public WSRetryUnit( float retryInterval, int maxRetry, System.Func< bool > sendDelegate, System.Func< bool > finishDelegate )
	{
		mIsConfirm = false;
		mIsFailed = false;
		mRetryInterval = retryInterval;
		mRetryCountMax = maxRetry;

		onSend = sendDelegate;
		isFinish = finishDelegate;

		// 最初の一回はインターバルを無視して送信する
		mRetryCount = -1;
		// Starting the timer at the interval makes the first update send at once, and starting the
		// count at -1 keeps that first send out of the retries: with maxRetry 3 it sends once plus
		// three retries.
		mRetryTimer = mRetryInterval;
	}

	/// <summary>
	/// リトライ更新
	/// </summary>
	public void retryUpdate()
	{
		// 終了している場合
		if ( isFinished )
		{
			return;
		}

		// 終了しているか確認処理
		if ( isFinish.Invoke() )
		{
			mIsConfirm = true;
			return;
		}
		// まだ終了していない
		mRetryTimer += Time.deltaTime;
		if ( mRetryTimer > mRetryInterval )
		{
			sendRetry();
			// Subtracting rather than zeroing keeps leftover time, so sends stay on the interval.
			mRetryTimer -= mRetryInterval;
		}
	}

	/// <summary>
	/// 再試行
	/// </summary>
	public void sendRetry()
	{
		// 最大試行回数の指定あり
		if ( mRetryCountMax > 0 )
		{
			// 送信制限あり
			if ( mRetryCount < mRetryCountMax )
			{
				// A maxRetry of zero or less removes the limit; reaching the limit, a null onSend
				// or a send returning false marks the unit failed.
				if ( onSend != null && onSend.Invoke() )
				{
					mRetryCount++;
					return;
				}
			}
		}
		else
		{
			// 制限なし
			if ( onSend != null && onSend.Invoke() )
			{
				mRetryCount++;
				return;
			}
		}

		// オーバーしたら失敗
		mIsFailed = true;
	}
}
