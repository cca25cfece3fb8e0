/*
 * Shows the home banner from the loaded banner list. Awake stores the static instance, Start draws
 * the first entry, and moveLeft and moveRight step the index and redraw. View hides the banner
 * when the list is empty.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// ホームのバナー。GetBannerInfoData の順に一枚ずつ見せ、矢印で送る。
/// 見せているバナーを banner の APEvent_Lobby_Home.myBanner に入れる
/// </summary>
public class HomeBannerController : MonoBehaviour
{
	static HomeBannerController instance;

	public GameObject banner;
	int index;

	public static HomeBannerController getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		View();
	}

	public void moveLeft()
	{
		index--;
		View();
	}

	public void moveRight()
	{
		index++;
		View();
	}

	void View()
	{
		BannerList[] list = ISettingGetter<JsonData_BannerList, BannerList>.GetAll().Values.ToArray();
		banner.SetActive(list.Length > 0);
		if (list.Length == 0) {
			return;
		}
		// Wraps in both directions. With 3 banners, index -1 gives (-1 % 3 + 3) % 3 = 2, and index
		// 3 gives 0.
		index = (index % list.Length + list.Length) % list.Length;
		banner.GetComponent<UISprite>().spriteName = list[index].image;
		banner.GetComponent<APEvent_Lobby_Home>().myBanner = list[index];
	}
}
