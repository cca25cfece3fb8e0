using UnityEngine;

/// <summary>
/// プレハブに付けるイベントクラスの基底。ボタンの Event_Select_* は名前で SendMessage される
/// </summary>
public class AttachPrefabEvent_Base : MonoBehaviour
{
	public virtual void OnDestroy()
	{
	}
}
