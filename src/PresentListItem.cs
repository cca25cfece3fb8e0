/*
 * Fills one present row's labels from a Present and, on click, asks the server to receive it. When
 * the receive loader returns a profile, it replaces the owner's profile, the monster list is
 * reloaded for character presents, and the row destroys itself and flags its parent grid to re-lay
 * out.
 */
using System;
using UnityEngine;

/// <summary>
/// プレゼントボックスの一行。OnReceiptPresent で受け取り (GetPresent)、サーバーが返したプロフィールに置き換えて行を消す。
/// カードなら所持モンスターを読み直す
/// </summary>
public class PresentListItem : MonoBehaviour
{
	/// <summary>
	/// Declaration order gives the numeric category codes, character 0, payed_stone 1, stone 2 and
	/// so on, and p.category is cast against this order.
	/// </summary>
	public enum Category { character, payed_stone, stone, friendPoint, point, item, awakePoint, raidPoint, extendBox }

	public LoadJsons_GetPresentBoxData.Present present;

	public void SetPresent(LoadJsons_GetPresentBoxData.Present p)
	{
		present = p;
		Category c = (Category)p.category;
		// Characters show the card text, either stone kind shows the point text, and every other
		// category shows the item text with item_id inserted.
		transform.Find("Label_name").GetComponent<UILabel>().text = c == Category.character ? TextConst.PRESENTBOX_CARD
			: (c == Category.payed_stone || c == Category.stone) ? TextConst.PRESENTBOX_POINT : string.Format(TextConst.PRESENTLISTITEM_ITEM, p.item_id);
		transform.Find("Label_num").GetComponent<UILabel>().text = p.num.ToString();
		transform.Find("Label_message").GetComponent<UILabel>().text = p.message;
		transform.Find("Label_date").GetComponent<UILabel>().text = DateTimeOffset.FromUnixTimeSeconds(p.limit_date).LocalDateTime.ToString(TextConst.PRESENTLISTITEM_DAYTIME_REMAIN);
	}

	public void OnReceiptPresent()
	{
		SystemBase<AudioManager2>.Instance.ReqSE("se_Accept");
		var loader = gameObject.AddComponent<LoadJsons_GetPresent>();
		loader.present_id = present.present_id;
		QueboxCollection.createQueboxAndAddQue("PresentListItem." + present.present_id, () => loader.isLoaded(), () => {
			UserProfile profile = loader.getUserProfile();
			// A null profile means the request was refused; the row stays, so the present can be
			// tried again.
			if (profile == null) {
				Debug.LogWarning("GetPresent refused: {0}", loader.response_container.data_status);
				return;
			}
			ParameterUserProfile.OwnerProfile = profile;
			if (present.category == (int)Category.character) {
				MonsterManager.Reload();
			}
			// The parent is captured before Destroy so the grid can still be flagged to re-lay out
			// once this row is gone.
			Transform grid = transform.parent;
			Destroy(gameObject);
			grid.GetComponent<UIGrid>().repositionNow = true;
		});
	}

	void OnClick()
	{
		OnReceiptPresent();
	}
}
