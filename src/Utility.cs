/*
 * Collects general static helpers: bit-flag operations on a uint passed by ref, angle wrapping,
 * percent conversion and epsilon rounding, a cubic ease curve, random alphanumeric strings, and
 * shortcuts that register a callback in QueboxCollection under a name with a predicate deciding
 * when the queue is done. CryptValue<T> keeps a value only as XOR-masked bytes keyed by its seed,
 * and every read of Param decodes them again. Writes through the Param setter snapshot the
 * previous bytes and raise a change flag. CheckIllegal, run per value by CheckCryptValueIllegal,
 * reports stored bytes that changed without that setter.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
/// <summary>
/// ユーティリティ
/// </summary>
public class Utility
{
	/// <summary>
	///  フラグ関数
	/// </summary>
	// flag のビットが立っているか
	public static bool tstFLAG(uint value, uint flags)
	{
		// True when any bit of flags is set in value, not only when all are: value 0b0101 with
		// flags 0b0110 ANDs to 0b0100, so the result is true.
		return ((tstFLAG2(value, flags) != 0) ? true : false);
	}
	// ANDした結果を返却
	public static uint tstFLAG2(uint value, uint flags)
	{
		return (value & flags);
	}
	// value に flag を設定
	public static void setFLAG(ref uint value, uint flags)
	{
		// Overwrites value with flags outright, dropping the bits it held; orFLAG is the one that
		// adds bits to the existing ones.
		value = flags;
	}
	// value に flag で and
	public static void andFLAG(ref uint value, uint flags)
	{
		value = (value & flags);
	}
	// value に flag を or で 付加
	public static void orFLAG(ref uint value, uint flags)
	{
		value = (value | flags);
	}
	// value から flag を クリア
	public static void clrFLAG(ref uint value, uint flags)
	{
		value = (value & (~flags));
	}
	// value から flag を トグル
	public static void xorFLAG(ref uint value, uint flags)
	{
		value = (value ^ flags);
	}

	/// <summary>
	/// Wraps radians into [-PI, PI) by shifting up by PI, removing whole turns with Floor and
	/// shifting back; Floor rather than a cast keeps negative input right. Example: 4 becomes
	/// 7.1416, one turn of 6.2832 leaves 0.8584, and subtracting PI gives -2.2832.
	/// </summary>
	public static float wrapPI(float rot)
	{
		float PI_2 = Mathf.PI * 2;
		rot = rot + Mathf.PI;
		rot -= Mathf.Floor(rot * (1 / PI_2)) * PI_2;
		rot -= Mathf.PI;
		return rot;
	}

	public static float PercentToCoef(float per)
	{
		return per / 100.0f;
	}

	/// <summary>
	/// Added before truncation in toInt so a float meant to be whole but landing just below it
	/// still truncates to that whole number.
	/// </summary>
	public const float Epsilon = 0.0001f;
	public const int EpsilonNum = 3;
	/// <summary>
	///  進捗キュー作成
	/// </summary>
	/// <param name="obj">キューを制御する対象ゲームオブジェクト</param>
	/// <param name="isFinally">キューを終了するかどうか</param>
	/// <param name="callback">終了コールバック</param>
	public static void ProgressQue(object obj, Func<QueEntityStocker, bool> isFinally, Action callback)
	{
		// The queue name is the object's hash code as text, so calls for the same object reuse one
		// name.
		string queName = obj.GetHashCode().ToString();
		Utility.ProgressQue( queName, isFinally, callback );
	}
	public static void ProgressQue(string quename, Func<QueEntityStocker, bool> isFinally, Action callback)
	{
		QueboxCollection.createQuebox(quename, isFinally).Add(new QueEntity_Default(callback));
	}
	/// <summary>
	///  複数なので便利なバージョン
	/// </summary>
	public static void LocationProgressQue(ILocationEntity[] locationList, Action callback)
	{
		//MonoBehaviourのコンポーネントが対象のしるしが
		//ないのでねんのため、、、
		string queName = typeof(Utility).GetHashCode().ToString();
		// The lambda captures the array itself, so each evaluation re-reads every location's
		// isProgressFinish. The name comes from the Utility type's hash code, so every call of
		// this method uses the same queue name.
		Func<QueEntityStocker, bool> progressFinalize = new Func<QueEntityStocker, bool>((q) => LocationProgressFinish(locationList) );
		QueboxCollection.createQuebox(queName, progressFinalize ).Add( new QueEntity_Default( callback ) );
	}
	public static bool LocationProgressFinish(ILocationEntity[] locationList)
	{
		// Starts true, so an empty array counts as finished; null entries are skipped, and any
		// other entry not finished makes the result false.
		bool result = true;
		foreach( var location in locationList )
		{
			if( location != null )
			{
				if( !location.isProgressFinish )
				{
					result = false;
				}
			}
		}
		return result;
	}
	// パスワードに使用する文字 (用途に応じて変更してください)
	private static readonly string passwordChars = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so indexes stay within
	/// passwordChars; length 0 gives an empty string.
	/// </summary>
	public static string GetRandomString(int length)
	{
		// 指定する文字数からStringBuilderを作成する (StringBuilderだと速い)
		System.Text.StringBuilder sb = new System.Text.StringBuilder(length);

		for (int i = 0; i < length; i++)
		{
			// ランダムな文字のインデックスを取得する
			int rndIdx = UnityEngine.Random.Range(0, passwordChars.Length);

			// ランダムな文字を取得する
			char c = passwordChars[rndIdx];

			// 作成した文字列に追加する
			sb.Append(c);
		}
		return sb.ToString();
	}
	//cryptでキャストしている値を参照
	public interface ICryptValue
	{
		bool CheckIllegal();
	}
	public static bool CheckCryptValueIllegal(List<ICryptValue> list)
	{
		if (list == null)
		{
			return false;
		}
		int cnt = 0;
		// Counting rather than returning at the first hit makes every element's CheckIllegal run,
		// so each one updates its snapshot on this pass.
		foreach (ICryptValue v in list)
		{
			if (v.CheckIllegal())
			{
				cnt++;
			}
		}
		return cnt > 0;
	}
	//暱号化したクラス
	[Serializable]
	public class CryptValue<T> : ICloneable, ICryptValue
		where T : IEquatable<T>
	{
		private uint mSeed = 0;
		[SerializeField]
		private byte[] mParam;
		/// <summary>
		/// Set by the constructor and the Param setter, cleared by CheckIllegal; while set, a
		/// difference between mParam and ParamOld is accepted as a legitimate change.
		/// </summary>
		bool IsChangeFlag;
		private byte[] ParamOld;
		//サイズを取る用
		private byte[] mParamCopy;
		//他のアセットを使わないバージョン
		public CryptValue(T param, uint seed = 0)
		{
			if (seed == 0)
			{
				seed = GetKey();
			}
			mSeed = seed;
			mParam = Xor(param);
			mParamCopy = mParam.Clone() as byte[];
			IsChangeFlag = true;
			ParamOld = mParam.Clone() as byte[];
		}
		public CryptValue() : this(default(T), 0) { }
		//ランダムに鍵を作る場合
		private static uint GetKey()
		{
			return (uint)UnityEngine.Random.Range(0, int.MaxValue);
		}
		//byte配列を復号化し、値かtring型で返す
		private T Xor(byte[] n)
		{
			// Decoding works on mParamCopy, whose length was fixed at construction, so the encoded
			// bytes in mParam are left as they are when cryptXOR runs on the buffer.
			Array.Copy(n, mParamCopy, mParamCopy.Length);//クローンだとダメでした
			PackUtility.cryptXOR(mParamCopy, 0, mParamCopy.Length, mSeed);
			object obj = bytesToObject(mParamCopy);
			if (obj == null)
			{
				return default(T);
			}
			return (T)obj;
		}
		//値を暗号化し、byte列で返す
		private byte[] Xor(T n)
		{
			byte[] bytes = objectToBytes(n);
			if (bytes != null)
			{
				PackUtility.cryptXOR(bytes, 0, bytes.Length, mSeed);
			}
			return bytes;
		}
		//値を受け渡し
		public T Param
		{
			get
			{
				return Xor(mParam);
			}
			set
			{
				// Snapshotting the old bytes and then raising IsChangeFlag lets the next
				// CheckIllegal accept this write and take a fresh snapshot.
				Array.Copy(mParam, ParamOld, ParamOld.Length);
				mParam = Xor(value);
				IsChangeFlag = true;
			}
		}
		//鍵を取り出したいとき
		public uint Seed
		{
			get
			{
				return mSeed;
			}
		}
		//参照で、中身がテキトーに上書きイメージ
		virtual public bool CheckIllegal()
		{
			Action resetPrams = () =>
			{
				IsChangeFlag = false;
				Array.Copy(mParam, ParamOld, ParamOld.Length);
			};
			Action updatePrams = () =>
			{
				if (IsChangeFlag)
				{
					Array.Copy(mParam, ParamOld, ParamOld.Length);
					IsChangeFlag = false;
				}
			};
			// A change is reported only when no setter call happened since the last check and the
			// bytes differ from the snapshot; the snapshot is then reset, so one change is
			// reported once.
			if ((!IsChangeFlag) && (!mParam.SequenceEqual(ParamOld)))
			{
				Debug.Log("<color=#9600FF>++++++++++++++++++++++ CheckIllegal 1 : mParam({0}), ParamOld({1})</color>", mParam, ParamOld);
				resetPrams();
				return true;
			}
			updatePrams();
			return false;
		}
		//参照コピーではなく、新規にインスタンスを作る
		public object Clone()
		{
			return MemberwiseClone();
		}
		//型式ごとにbyte化する
		private byte[] objectToBytes(object obj)
		{
			TypeCode name = Convert.GetTypeCode(obj);
			switch (name)
			{
				case TypeCode.Int32:
					{
						return BitConverter.GetBytes((int)obj);
					}
				case TypeCode.UInt32:
					{
						return BitConverter.GetBytes((uint)obj);
					}
				case TypeCode.Single:
					{
						return BitConverter.GetBytes((float)obj);
					}
				case TypeCode.Int64:
					{
						return BitConverter.GetBytes((long)obj);
					}
				case TypeCode.UInt64:
					{
						return BitConverter.GetBytes((ulong)obj);
					}
				case TypeCode.Double:
					{
						return BitConverter.GetBytes((double)obj);
					}
				case TypeCode.String:
					{
						return System.Text.Encoding.UTF8.GetBytes((string)obj);
					}
				default:
					{
						return null;
					}
			}
		}
		//型式ごとに数値として再構成
		private object bytesToObject(byte[] bytes)
		{
			TypeCode name = Type.GetTypeCode(typeof(T));
			switch (name)
			{
				case TypeCode.Int32:
					{
						return BitConverter.ToInt32(bytes, 0);
					}
				case TypeCode.UInt32:
					{
						return BitConverter.ToUInt32(bytes, 0);
					}
				case TypeCode.Single:
					{
						return BitConverter.ToSingle(bytes, 0);
					}
				case TypeCode.Int64:
					{
						return BitConverter.ToInt64(bytes, 0);
					}
				case TypeCode.UInt64:
					{
						return BitConverter.ToUInt64(bytes, 0);
					}
				case TypeCode.Double:
					{
						return BitConverter.ToDouble(bytes, 0);
					}
				case TypeCode.String:
					{
						return System.Text.Encoding.UTF8.GetString(bytes);
					}
				default:
					{
						return null;
					}
			}
		}
	}
	//intを暗号化したクラス
	[Serializable]
	public class CryptInt : CryptValue<int>
	{
		//プリミティブ型から直接変換可能にする
		public CryptInt(int param = 0)
			: base(param)
		{

		}
	}
	//floatを暗号化したクラス
	[Serializable]
	public class CryptFloat : CryptValue<float>
	{
		//プリミティブ型から直接変換可能にする
		public CryptFloat(float param = 0f)
			: base(param)
		{

		}
	}
	/// <summary>
	/// ベジェ曲線補完
	/// アニメカーブにeaseInOutぽいのがあったので、移植してみる
	/// </summary>
	public class EaseCurve
	{
		private float mPoint1;
		private float mPoint2;
		public EaseCurve(float point1, float point2)
		{
			mPoint1 = point1;
			mPoint2 = point2;
		}
		//アニメーションカーブの標準機能みたいから、4種類用意した
		public static readonly EaseCurve EaseInOut = new EaseCurve(0.0f, 1.0f);
		public static readonly EaseCurve EaseIn = new EaseCurve(0.0f, 0.0f);
		public static readonly EaseCurve EaseOut = new EaseCurve(1.0f, 1.0f);
		public static readonly EaseCurve Linear = new EaseCurve(0.33333f, 0.66666f);
		/// <summary>
		/// One-dimensional cubic Bezier from 0 to 1 with control values mPoint1 and mPoint2,
		/// expanded in powers of t; Get(1) is a + b + c = 1. EaseInOut gives a = -2, b = 3, c = 0,
		/// so Get(0.5) = 0.75 - 0.25 = 0.5.
		/// </summary>
		public float Get(float t)
		{
			float a = 3.0f * mPoint1 - 3.0f * mPoint2 + 1.0f;
			float b = 3.0f * mPoint2 - 6.0f * mPoint1;
			float c = 3.0f * mPoint1;
			return t * c + t * t * b + t * t * t * a;
		}
	}

	//座標を取るようの仕様けど、汎用的に使えるかも
	public enum eAxis
	{
		X = 0,
		Y,
		Z,
		W,
	}

	public static int toInt(float value)
	{
		// Truncates toward zero after adding Epsilon: 2.5 becomes 2 and -1.5 becomes -1.
		return (int)(value + Epsilon);
	}
}
