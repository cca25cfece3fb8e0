/*
 * Fills the login bonus sheet after the base post-action. It hides the item and character template
 * children, then creates one icon from the matching template for each run of equal stamps in the
 * current sheet, choosing the sprite by prize category. The icon for the current stamp goes to
 * APEvent_LoginBonus, and earlier stamps show their stamp mark. At the end the parent's grid is
 * repositioned. On the way, friend data from the sheet is copied into FriendHelper.
 */
using UnityEngine;
using System.Collections.Generic;

public class LPDLoginBonus : LPDDefault {

	public override void PostAction()
	{
		base.PostAction();

		callGetLoginBonus();
	}

   private void callGetLoginBonus()
    {
        GameObject item_prefab = newpref.transform.Find("item00").gameObject;
        GameObject sitem_prefab = newpref.transform.Find("item01").gameObject;

        if (item_prefab != null)
        {
            // The templates stay hidden; the visible icons are copies made from them below.
            item_prefab.SetActive(false);
        }
        if (sitem_prefab != null)
        {
            sitem_prefab.SetActive(false);
        }

        // With no login bonus instance or no current sheet, the method returns with both templates
        // hidden and no icons created.
        if (LoginBonus.getInstance() == null)
        {
            return;
        }

        LoginBonusSeet lb = LoginBonus.getInstance().GetSeet();
        if (lb == null)
        {
            return;
        }

        int prizes = lb.bonus_prize_list.Length;
        int now_stampId = lb.now_stamp_number;

        //フレンドデータを保存しておく
        FriendHelper.data.friendPoint = lb.friendPoint;
        FriendHelper.data.helpNum     = lb.helpNum;
        // isChecked is cleared each time a sheet is read here.
        FriendHelper.data.isChecked   = false;

        // Only adjacent duplicates are skipped. Stamps 1,1,2,1 produce icons bonus_1, bonus_2 and
        // bonus_1 again, and the first prize of each run supplies the category and item.
        int stampId = -1;
        //アイコン分ループ
        for (int i = 0; i < prizes; i++)
        {
            //直前と同じスタンプなら無視
            if (stampId == lb.bonus_prize_list[i].stamp)
            {
                continue;
            }

            stampId = lb.bonus_prize_list[i].stamp;

            //アイテム かキャラか?;
            GameObject tg_pre = item_prefab;
            // Character prizes use the item01 template; every other category uses item00.
            if (lb.bonus_prize_list[i].category == (int)PrizeData.prize_type.character)
            {
                tg_pre = sitem_prefab;
            }

            //生成
            GameObject LoginBonusIconObject = FactoryPrefab.Create(tg_pre, "bonus_" + stampId.ToString());

            //アイコン付与
            SetupIconSprite(LoginBonusIconObject, lb.bonus_prize_list[i].category, lb.bonus_prize_list[i].itemId);

            // The stamp equal to now_stamp_number is registered as the current target along with
            // its prize data. Lower stamps get their stamp child shown, and higher ones stay
            // unmarked.
            if (stampId == now_stampId)
            {
                //現在のスタンプであればTargetに登録
                APEvent_LoginBonus.SetNowTarget(LoginBonusIconObject, lb.bonus_prize_list[i], stampId);
            }
            else if (stampId < now_stampId)
            {
                // An icon without a stamp child is left as it is.
                Transform stamp = LoginBonusIconObject.transform.Find("stamp");

                if (stamp != null)
                {
                    stamp.gameObject.SetActive(true);
                }
            }
        }

        //位置調整
        parent_transform.GetComponentInChildren<UIGrid>().Reposition();
    }

    //ログインボーナスアイコンのスプライトをセットする静的関数
    public static void SetupIconSprite(GameObject obj, int categ, int itemId)
    {
        // Most categories set the sprite on obj itself, but character prizes go to its card child
        // through SetChrIcon. If obj has no UISprite, the method logs an error and returns.
        UISprite sprite = obj.transform.GetComponent<UISprite>();
        if (sprite == null)
        {
            Debug.LogError("UISprite not found !!");
            return;
        }

        // Both stone kinds share one icon. Any category outside these cases leaves the template
        // sprite unchanged.
        switch ((PrizeData.prize_type)categ)
        {
            case PrizeData.prize_type.character:         //キャラクター
                //キャラクターリストの作成
                Dictionary<string, MstMonster> md = MstMonster.GetAll();

                // Master data is keyed by the id as a string, so itemId 105 looks up "105". A
                // missing id logs an error and leaves the icon unset.
                if (!md.ContainsKey(itemId.ToString()))
                {
                    Debug.LogError("mst monster not found : {0}", itemId.ToString());
                    return;
                }

                //キャラ名で割り当てる
                SetChrIcon(obj, md[itemId.ToString()]);
                break;

            case PrizeData.prize_type.payed_stone:         //有償ストーン
            case PrizeData.prize_type.stone:               //石
                //ストーンアイコンを割り当てる
                sprite.spriteName = "loginbonus_icon_gekitotsuball";
                break;

            case PrizeData.prize_type.friendPoint:        //フレンドポイント
                //友達ポイントアイコンを当てる
                sprite.spriteName = "loginbonus_icon_friendP";
                break;
            case PrizeData.prize_type.point:                 //POINT
                //PointのImageを当てる
                sprite.spriteName = "loginbonus_icon_coin";
                break;
            case PrizeData.prize_type.item:               //アイテム
                //アイテムリストの生成
                Dictionary<string, MstItem> mdi = MstItem.GetAll();

                //あるなら割当
                if (mdi.ContainsKey(itemId.ToString()))
                {
                    // An item missing from MstItem keeps its template sprite. Otherwise the atlas
                    // named in its master row is loaded from the gacha banner asset bundle, and
                    // the sprite name from the same row is applied.
                    FactoryPrefabFromAssetBundle pf = new FactoryPrefabFromAssetBundle();

                    sprite.atlas = pf.load<UIAtlas>(LoaderSetting.banner_gacha_asset, mdi[itemId.ToString()].atlas_name);
                    sprite.spriteName = mdi[itemId.ToString()].sprite_name;
                }
                break;
            case PrizeData.prize_type.awakePoint:
                //覚醒ポイントを当てる
                sprite.spriteName = "loginbonus_icon_awakeP";
                break;

            case PrizeData.prize_type.raidPoint:
                //レイドポイントを当てる
                sprite.spriteName = "loginbonus_icon_raidP";
                break;
            case PrizeData.prize_type.extendBox:
                //拡張ボックスを当てる
                sprite.spriteName = "loginbonus_icon_extendBox";
                break;
        }
    }

    public static void SetChrIcon(GameObject obj, MstMonster mst)
    {
        // Character icons draw on the card child. A missing card logs an error, while a card
        // without a UISprite returns silently.
        Transform t = obj.transform.Find("card");

        if (t == null)
        {
            Debug.LogError("card not found");
            return;
        }

        UISprite sprite = t.GetComponent<UISprite>();

        if (sprite == null)
        {
            return;
        }

        // The monster's index is parsed with int.Parse, so "12" requests GetChrAtlas(12), and a
        // non-numeric index throws FormatException.
        sprite.atlas = IconResManager.Instance.GetChrAtlas(int.Parse(mst.index));
        sprite.spriteName = mst.image;
    }
}
