/*
 * Shows a confirmation popup for a limit-break evolution, with a title, a message and a row of
 * monster card icons, and lets the player confirm, cancel or open help. Setup in awakeControll
 * reads one comma-separated localized message that supplies the title, the body text and the list
 * of card ids, and it takes a hidden template card to copy from. SetUnit must run after that
 * setup, because it matches the stored ids against all monster master data and places one icon per
 * match in the grid. Confirming hides the popup and starts the evolution through the receiver set
 * by SetReceiver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// *********************************************************************************
// 進化確認
// *********************************************************************************
public class MonsterEvolutionConfirmation : UIControllBase
{
    /// <summary> カードDB情報 </summary>
    private UICardControll cardData;

    /// <summary> ポップアップ表示の親ルート </summary>
    private MonsterEvolution evolutionRoot;

    /// <summary> ポップアップの表示パネル </summary>
    private UIPanel rootPanel;
    /// <summary> 説明文 </summary>
    private UILabel Label_message;
    /// <summary> タイトル文 </summary>
    private UILabel Label_title;

    /// <summary> カード表示グリッド </summary>
    private UIGrid offset_grid;
    /// <summary> 左ボタン </summary>
    private UIButton btn_left;
    /// <summary> 右ボタン </summary>
    private UIButton btn_right;
    /// <summary>
    /// Center button, wired to the cancel handler.
    /// </summary>
    private UIButton btn_center;
    /// <summary>
    /// Hidden template card that SetUnit clones for each icon.
    /// </summary>
    private UnityEngine.Object cardobj_origin = null;

    /// <summary>
    /// Scratch list of matched monsters, filled and then emptied within each SetUnit call.
    /// </summary>
    List<MstMonster> cardList = new List<MstMonster>();
    /// <summary>
    /// Card ids parsed from the popup message, in the order they appear there.
    /// </summary>
    List<string> cardIdList = new List<string>();

    /// <summary> 決定 </summary>
    public bool Select_OK = false;

    /// <summary> キャンセル </summary>
    public bool Select_NO = false;

    /// <summary>
    /// Icons created by the last SetUnit call, kept so the next call can destroy them.
    /// </summary>
    private List<GameObject> iconCard = null;
    /// <summary>
    /// Looked up again on every access.
    /// </summary>
    public MstDefines mstDefines { get { return MstDefinesGetter.GetCommon(); } }

    // 表示制御
    public void SetView( bool flag )
    {
        NGUITools.SetActive( gameObject, flag );
    }

    // 表示の親を設定
    public void SetReceiver( MonsterEvolution root )
    {
        evolutionRoot = root;
    }

    // モンスター情報
    public void SetUnit(MstMonster base_mj)
    {
        // Icons from a previous call are destroyed first, so repeated calls never stack cards in
        // the grid.
        if (iconCard == null)
        {
            iconCard = new List<GameObject>();
        }
        else {
            for (int i = 0; i < iconCard.Count; i++)
            {
                GameObject.Destroy(iconCard[i]);
            }
            iconCard.Clear();
        }

        Dictionary<string, MstMonster> instanceMonsterList = ISettingGetter<LitJson.JsonData, MstMonster>.GetAll();
        // j points at the next expected id, so ids match only in the dictionary's own enumeration
        // order. For example, with ids "5","3" and enumeration 3 then 5, only 5 matches and 3 is
        // skipped.
        int j=0;
        foreach (KeyValuePair<string, MstMonster> data in instanceMonsterList)
        {
            if ((cardIdList.Count > j) &&  (data.Value.index == cardIdList[j]))
            {
                cardList.Add(data.Value);
                j++;
            }
        }

        for (int i = 0; i < cardList.Count; ++i)
        {
            // Each clone is named SellCard00, SellCard01 and so on, and is parented under the
            // grid.
            GameObject obj = GameObject.Instantiate(cardobj_origin) as GameObject;
            iconCard.Add(obj);
            iconCard[i].name = string.Format("SellCard{0:00}", i);
            SetParent(iconCard[i], offset_grid.transform);
            UICardControll icon = iconCard[i].AddComponent<UICardControll>();
            NGUITools.SetActive(iconCard[i], true);
            icon.mstMonster = cardList[i];
            icon.SpriteRebirth = true;
            // The rebirth rate shown on each card depends on both the base monster and that card.
            icon.SpriteRebirthRate = UtilityGame.CheckLimitBreakRate(base_mj.index, cardList[i].index);
            icon.LabelParam = UICardControll.LabelParamEnum.RareOnly;
        }
        // Ask the grid to lay out the new children.
        offset_grid.repositionNow = true;
        // Cleared so the next call starts matching from an empty list.
        cardList.Clear();
    }

    /// <summary> いいえ</summary>
    void OnNoButton()
    {
        SetView( false );

        SystemBase<AudioManager2>.Instance.ReqSE( "se_Cancel", null );
    }

    /// <summary> はい </summary>
    void OnYesButton()
    {
        SetView(false);

        // evolutionRoot must have been set through SetReceiver before this button is pressed.
        evolutionRoot.evolutionExecution.OnEvolutionStart();
        SystemBase<AudioManager2>.Instance.ReqSE( "se_Accept" , null );
    }
    /// <summary> 限界突破の説明 </summary>
    void OnHelpButton()
    {
        string targetUrl = Messages.get(LocationEntityBase<Lobby>.getInstance().transform, "MonsterEvolution.LimitBreakHelp");
        // Opens help in a web view and leaves the popup visible.
        APEvent_Lobby_ChildBase.SetOpenUrlWebView(targetUrl);

        SystemBase<AudioManager2>.Instance.ReqSE( "se_Accept" , null );
    }

    /// <summary> 初期化 </summary>
    protected override void awakeControll()
    {
        rootPanel = GetComponentInChildren<UIPanel>();
        // Depth 200 draws this panel above panels with a lower depth.
        rootPanel.depth = 200;

        Label_message = this.getWidget<UILabel>("Label_message");
        // Fields are split by comma: index 0 is the title, index 1 is the message, and indexes 2
        // and on are card ids.
        string[] tmpMes = Messages.get(LocationEntityBase<Lobby>.getInstance().transform, "MonsterEvolution.LimitBreakPopup").Split(new char[] { ',' });
        Label_message.text = tmpMes[1];

        if (cardIdList != null)
        {
            // Clearing here stops ids from an earlier setup from piling up.
            cardIdList.Clear();
        }
        for (int i = 2; i < tmpMes.Length; i++)
        {
            // Parsing and reformatting normalizes each id, so "007" is stored as "7". A field that
            // is not an integer throws.
            int msgId = int.Parse(tmpMes[i]);
            cardIdList.Add(msgId.ToString());
        }
        Label_title = this.getWidget<UILabel>("title");
        Label_title.text = tmpMes[0];

        offset_grid = this.getWidgetContainer<UIGrid>("offset_grid");
        UIButton UI_parts_card = this.getWidgetContainer<UIButton>("UI_parts_card");
        if (UI_parts_card != null)
        {
            // The template is kept and hidden so that only its clones are shown.
            cardobj_origin = (UI_parts_card.gameObject);
            NGUITools.SetActive(UI_parts_card.gameObject, false);
        }

        btn_left = this.getWidgetContainer<UIButton>("btn_left");

        if (btn_left != null)
        {
            // The left button confirms, the right opens help, and the center cancels.
            AddEventTrigger(btn_left.gameObject, this, "OnYesButton", "onClick");
        }

        btn_right = this.getWidgetContainer<UIButton>("btn_right");
        if (btn_right != null)
        {
            AddEventTrigger(btn_right.gameObject, this, "OnHelpButton", "onClick");
        }

        btn_center = this.getWidgetContainer<UIButton>("btn_center");
        if (btn_center != null)
        {
            AddEventTrigger(btn_center.gameObject, this, "OnNoButton", "onClick");
        }

    }

    /// <summary> 初期化 </summary>
    protected override void startControll()
    {
    }
    // 毎フレーム更新
    protected override void updateControll()
    {
    }

    protected override void destroyControll()
    {

    }
}
