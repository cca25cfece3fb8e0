using UnityEngine;

/// <summary>
/// プレイヤー情報の表示。OwnerProfile は読み込んだ自分のプロフィール (なければ null)
/// </summary>
public class ParameterUserProfile : MonoBehaviour
{
	public static UserProfile OwnerProfile;
}
