/*
 * Shows a gacha's drop-rate breakdown and its list of prize cards in a popup. The caller hands a
 * page record to SetParam, which either draws it at once or first adds a loader component whose
 * result comes back through ApiResult. awakeControll must run first: it finds the template rows,
 * hides them, and keeps them for cloning. Drawing sets the title, fills the rarity-rate grid and
 * the card grid, and then refreshes the scroll view. The prize lists in the page record are sorted
 * in place, so the caller sees the new order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaTopDetail : UIControllBase
{
	GameObject btn_close;
	GameObject probability_origin;
	GameObject item_origin;
	UIGrid gridprobabilityList;
	UIGrid gridCardNameList;
	UILabel Label_title;

	/// <summary>
	/// Page record kept so that an asynchronous loader result can be attached to it and drawn
	/// later.
	/// </summary>
	GachaTopMenu.PageData _pageData;

    protected override void awakeControll()
    {
		Transform tr;

        // Each template row is hidden but kept, so that the clones made from it start from a known
        // layout.
        tr = getWidgetContainer<UIButton>("btn_close").transform;
        if(tr)
        {
            btn_close = tr.gameObject;
            AddEventTrigger(btn_close, this, "OnClose", "onClick");
		}

		gridprobabilityList = getWidgetContainer<UIGrid>("grid_probability");
		tr = gridprobabilityList.transform.Find("probability_01");
        if (tr)
        {
			probability_origin = tr.gameObject;
			NGUITools.SetActive (probability_origin, false);
		}

		gridCardNameList = getWidgetContainer<UIGrid>("grid");
		tr = gridCardNameList.transform.Find("item_01");
        if (tr)
        {
			item_origin = tr.gameObject;
			NGUITools.SetActive (item_origin, false);
		}

		Label_title = getWidget<UILabel>("Label_title");

	}
    protected override void startControll()
    {
    }
    protected override void updateControll()
    {
    }
    protected override void destroyControll()
    {
    }

	void OnClose()
	{
		SystemBase<AudioManager2>.Instance.ReqSE ("se_Cancel", null);
		Destroy(this.gameObject);
	}

	void SetPrizeListParam(GachaTopMenu.PageData pageData)
	{
        // The title comes from the single-draw setting if there is one, otherwise from the
        // multi-draw setting; an unknown GachaType falls back to the stone title.
        Gachasetting gachaSetting = pageData.onceGacha != null ? pageData.onceGacha : pageData.moreGacha;
        if (Label_title &&
            gachaSetting != null)
        {
            switch(gachaSetting.GachaType)
            {
                case "Point":
                    Label_title.text = Messages.get(this.transform, "GachaTopDetail.label_text_point");
                    break;
                case "Stone":
                    Label_title.text = Messages.get(this.transform, "GachaTopDetail.label_text_stone");
                    break;
                case "Ticket":
                    Label_title.text = Messages.get(this.transform, "GachaTopDetail.label_text_ticket");
                    break;
                case "Raid":
                    Label_title.text = Messages.get(this.transform, "GachaTopDetail.label_text_raid");
                    break;
                default:
                    Label_title.text = Messages.get(this.transform, "GachaTopDetail.label_text_stone");
                    break;
            }
        }

        setProbability(pageData);
        setItem(pageData);

		// Runs after both grids are filled, so the scroll view is positioned against the new
		// content.
		UIScrollView scrollView = findMonoBehaviour<UIScrollView> ("scroll_view");
		if (null != scrollView) { scrollView.UpdatePosition (); }
	}

	// 排出率一覧のセット
	void setProbability(GachaTopMenu.PageData pageData )
	{
		if(probability_origin !=null && pageData.gachaPrizeList != null)
		{
			List<GetGachaPrizeList.RarityInfo> rarityInfoList = pageData.gachaPrizeList.rarityInfo;
			// Sorts by rarity, highest first, so that every row of rarity 5 or above is contiguous
			// at the head of the list.
			rarityInfoList.Sort(new System.Comparison<GetGachaPrizeList.RarityInfo>((x, y) => {
				return y.rarity - x.rarity;
			})); 

			int total = 0;
			for(int i = 0;i < rarityInfoList.Count;i++){
				total += rarityInfoList[i].ratio;
			}
			int probability_list = 0;
			for(int i = 0;i < rarityInfoList.Count;i++){
				GetGachaPrizeList.RarityInfo rarityInfo = rarityInfoList[i];
				int rowRatio = rarityInfo.ratio;
				// A row above rarity 5 absorbs every following row until one below 5, and i jumps
				// back so the loop resumes at that lower row. With rarities 7, 6, 5, 4, 3, ratios
				// 1, 2, 7, 30, 60 and a total of 100, this gives one row of 10/100 = 0.1 and then
				// rows of 0.3 and 0.6.
				if(rarityInfoList[i].rarity > 5){
					bool foundLower = false;
					rowRatio = 0;
					for(int j = i;j < rarityInfoList.Count;j++){
						if(rarityInfoList[j].rarity < 5){
							i = j - 1;
							foundLower = true;
							break;
						}else{
							rowRatio += rarityInfoList[j].ratio;
						}
					}
					if(foundLower == false){
						// When no lower rarity exists, the merged row was the last one, so the
						// loop ends after it.
						i = rarityInfoList.Count - 1;
					}
				}
				GameObject newitem = Instantiate (probability_origin);
				SetParent(newitem, gridprobabilityList.gameObject);
				newitem.name = probability_list.ToString();
				NGUITools.SetActive(newitem, true);
				// The "over" marker stays visible only for rarity 5 and up, meaning the merged top
				// bucket.
				if(5 > rarityInfo.rarity)
				{
					newitem.transform.FindChild("Label_over").gameObject.SetActive(false);
				}
				UILabel Label_rare = newitem.transform.FindChild("Label_rare").GetComponent<UILabel>();
				// One '0' character for each star, capped at five; the label's font presumably
				// draws these as stars.
				Label_rare.text = string.Empty.PadLeft( System.Math.Min(rarityInfo.rarity, 5), '0' );
				UILabel Label_probability = newitem.transform.FindChild("Label_probability").GetComponent<UILabel>();
				// A total of zero gives 0 rather than a division by zero; "P" formats the fraction
				// as a percentage.
				float Out_probability = (total>0)? (float)rowRatio / (float)total : 0;
				Label_probability.text = Out_probability.ToString("P");
				probability_list++;
			}
			gridprobabilityList.repositionNow = true;
		}
	}
	
	// カードの名前と所属クラブを一覧で表示立てる処理
	void setItem(GachaTopMenu.PageData pageData )
	{
		if(item_origin !=null && pageData.gachaPrizeList != null)
		{
            Dictionary<string, MstMonster> mst = ISettingGetter<LitJson.JsonData, MstMonster>.GetAll();
			List<GetGachaPrizeList.PrizeInfo> prizeInfoList = pageData.gachaPrizeList.prizeInfo;
			// Prize groups are sorted by rarity, highest first. Inside each group, cards are
			// ordered by their master chara_book_id, highest first. A card missing from the master
			// compares as equal, and an unparsable id counts as 0.
			prizeInfoList.Sort(new System.Comparison<GetGachaPrizeList.PrizeInfo>((x, y) => {
				return y.rarity - x.rarity;
			})); 

			Dictionary<string, MstMonster> mst_list = ISettingGetter<LitJson.JsonData, MstMonster>.GetAll();
			int item_list = 0;
			for(int i = 0;i < prizeInfoList.Count;i++){
				GetGachaPrizeList.PrizeInfo prizeInfo = prizeInfoList[i];
				prizeInfo.ratioInfo.Sort(new System.Comparison<GetGachaPrizeList.PrizeInfo.RatioInfo>((x, y) => {
					MstMonster xv;
					mst_list.TryGetValue(x.inventoryId.ToString(), out xv);
					MstMonster yv;
					mst_list.TryGetValue(y.inventoryId.ToString(), out yv);
					if(xv==null || yv==null)return 0;
					int xi,yi;
					int.TryParse(xv.chara_book_id,out xi);
					int.TryParse(yv.chara_book_id,out yi);
					return yi - xi;
				})); 

				for(int j = 0;j < prizeInfo.ratioInfo.Count;j++){
					GetGachaPrizeList.PrizeInfo.RatioInfo ratioInfo = prizeInfo.ratioInfo[j];

					GameObject newitem = Instantiate (item_origin);
					SetParent(newitem, gridCardNameList.gameObject);
					newitem.name = item_list.ToString();
					NGUITools.SetActive(newitem, true);
					UISprite icon = newitem.transform.FindChild("icon").gameObject.GetComponent<UISprite>();
					icon.atlas = SystemBase<IconResManager>.Instance.GetChrAtlas(ratioInfo.inventoryId);
					// The indexer lookups require every inventoryId to exist in the monster
					// master, or a KeyNotFoundException is thrown.
					icon.spriteName = mst[ratioInfo.inventoryId.ToString()].image;
					icon.GetComponent<UIWidget>().SetDimensions(110, 110);
					UILabel Label_rare = newitem.transform.FindChild("Label_rare").GetComponent<UILabel>();
					// Unlike the rate rows, the star count here is not capped at five.
					Label_rare.text = string.Empty.PadLeft( prizeInfo.rarity, '0' );

					UILabel Label_name = newitem.transform.FindChild("Label_name").GetComponent<UILabel>();
					Label_name.text = mst[ratioInfo.inventoryId.ToString()].name;
					UILabel Label_club = newitem.transform.FindChild("Label_club").GetComponent<UILabel>();
					Label_club.text = mst[ratioInfo.inventoryId.ToString()].group;
					item_list++;
				}
			}
			gridCardNameList.repositionNow = true;
		}
	}

	// Json受取り
	void ApiResult(GetGachaPrizeList gachaPrizeList)
	{
        // Results that arrive before SetParam has stored a page are dropped.
        if(_pageData!=null)
        {
            _pageData.gachaPrizeList = gachaPrizeList;
            SetPrizeListParam (_pageData);
        }
	}

	public void SetParam(GachaTopMenu.PageData pageData)
	{
        _pageData = pageData;
        if (_pageData == null)
        {
            return;
        }

		// A page that already holds a prize list is drawn at once. Otherwise a loader is added for
		// a non-negative gachaId, and a negative id shows nothing.
		if(_pageData.gachaPrizeList !=null){
			SetPrizeListParam (_pageData);
		}
		else if (0 <= _pageData.gachaId){
			LoadJsons_GetGachaPrizeList loadJsons_GetGachaPrizeList = gameObject.AddComponent<LoadJsons_GetGachaPrizeList>();
			Debug.Log ("pageData.gachaId={0}", pageData.gachaId);
			loadJsons_GetGachaPrizeList.gacha_id = pageData.gachaId;
			// The callback is assigned after the component has been added; ApiResult then stores
			// the list on the page so a later SetParam can reuse it.
			loadJsons_GetGachaPrizeList.onFinish = ApiResult;
		}
	}

    public void PushBackKey()
    {
        // The back key behaves exactly like the close button, playing the cancel sound and
        // destroying the popup.
        OnClose();
    }
}
