/*
 * Drives a scripted tutorial speech-bubble window that shows a text and an optional picture for
 * the current step, pauses any running battle while visible, and advances the tutorial when
 * tapped. Three static step counters (text, frame highlight, logic) are shared by every instance
 * and are usually advanced together, while the dictionary and draw flags handle the separate
 * second-battle hints. Awake seeds the counters from the account's saved tutorial step. A
 * SetActive overload shows the window, and TapEvent (called directly or from Update when
 * isNextStep is raised) advances the counters, triggers lobby navigation and hides the window
 * again.
 */
using System;
using UnityEngine;

public class TutorialWindowController : SystemBase<TutorialWindowController>
{
	/// <summary>
	/// Each value doubles as an index into mIsSecondBattleTutorialDraw and a key into
	/// mSecondBattleTutorialTextDict; SECOND_BATTLE_TUTORIAL_MAX (6) must stay last because it
	/// sizes the flag array.
	/// </summary>
	public enum eSecondBattleTutorialText
	{
		// 勝利力 : 召喚
		FRIEND_POWER = 0,
		// ブレイクポイント
		BREAK_POINT,
		// レアトレジャー
		TREASURE,
		// 味方による援護
		BOSS,
		// ブレイクアタック
		BREAK_ATTACK,
		// 勝利力 : （確認）
		FRIEND_POWER_2,

		// チュートリアルテキストの数
		SECOND_BATTLE_TUTORIAL_MAX
	}

	/// <summary>
	/// The numeric value is the speech-setting key read by SetActive, so order matters: QUEST1 to
	/// QUEST6 and NEXTHOME2/NEXTHOME3 are inserted here, making NEXTHOME 22 and GACHAJUMP 26
	/// against 16 and 18 in eTutorialStep, so the counters differ in value even when stepped
	/// together.
	/// </summary>
	public enum eTutorialTextStep
	{
		NONE = 0,
		PLAYER_ATK,
		ENEMY_ATK,
		ELEMENT,
		CHAIN,
		SPSKILL,
		GET_CARD,
		QUESTJUMP,	//クエストジャンプ
		STORY,		//ストーリーの光
		EVENT,		//特別冒険の光
		COOP,		//マルチプレイの光
		STORYJUMP,
		SUBQUESTJUMP,		//クエストの選択
		FRIENDJUMP,		//助っ人召喚に光
		FRIENDSELECT,		//助っ人選択
		TEAMENTER,		//出撃ボタン
		QUEST1,	//クエスト1
		QUEST2,	//クエスト2
		QUEST3,	//クエスト3
		QUEST4,	//クエスト4
		QUEST5,	//クエスト5
		QUEST6,	//クエスト6
		NEXTHOME,		//王国の戦士ボタンに光
		NEXTHOME2,
		NEXTHOME3,
		PRESENT,
		GACHAJUMP,	//メニューに戻る
		GACHAENTER,	//ガシャを引く
		GACHAGET,	//ガシャ結果集
		HENSEIJUMP,	//編成ボタンを光る
		HENSEI,		//編成ボタンを押す
		END_TUTORIAL,
	}

	/// <summary>
	/// Values match eTutorialStep up to GACHAENTER (19), but the extra GACHAGET2 shifts GACHAGET to
	/// 21 and END_TUTORIAL to 24, one above eTutorialStep.
	/// </summary>
	public enum eTutorialFrameStep
	{
		NONE = 0,
		PLAYER_ATK,
		ENEMY_ATK,
		ELEMENT,
		CHAIN,
		SPSKILL,
		GET_CARD,
		QUESTJUMP,	//クエストジャンプ
		STORY,		//ストーリーの光
		EVENT,		//特別冒険の光
		COOP,		//マルチプレイの光
		STORYJUMP,
		SUBQUESTJUMP,		//クエストの選択
		FRIENDJUMP,		//助っ人召喚に光
		FRIENDSELECT,		//助っ人選択
		TEAMENTER,		//出撃ボタン
		NEXTHOME,		//王国の戦士ボタンに光
		PRESENT,
		GACHAJUMP,	//メニューに戻る
		GACHAENTER,	//ガシャを引くに光
		GACHAGET2,	//ガシャガチャを引く
		GACHAGET,	//ガシャガチャを引く
		HENSEIJUMP,	//編成ボタンを光る
		HENSEI,		//編成ボタンを押す
		END_TUTORIAL,
	}
	
	/// <summary>
	/// CHAIN (3) and ELEMENT (4) are in the opposite order from the text and frame enums. Lobby
	/// cases pass (int)mStep minus one or two to TutorialFrameController.SetActive, so renumbering
	/// here changes those indices.
	/// </summary>
	public enum eTutorialStep
	{
		NONE = 0,
		PLAYER_ATK,
		ENEMY_ATK,
		CHAIN,
		ELEMENT,
		SPSKILL,
		GET_CARD,
		QUESTJUMP,	//クエストジャンプ
		STORY,		//ストーリーの光
		EVENT,		//特別冒険の光
		COOP,		//マルチプレイの光
		STORYJUMP,
		SUBQUESTJUMP,		//クエストの選択
		FRIENDJUMP,		//助っ人召喚に光
		FRIENDSELECT,		//助っ人選択
		TEAMENTER,		//出撃ボタン
		NEXTHOME,		//王国の戦士ボタンに光
		PRESENT,
		GACHAJUMP,	//メニューに戻る
		GACHAENTER,	//ガシャを引く
		GACHAGET,	//ガシャガチャを引く
		HENSEIJUMP,	//編成ボタンを光る
		HENSEI,		//編成ボタンを押す
		END_TUTORIAL,
	}

	/// <summary>
	/// Speech-setting keys for the second-battle hints; "16" to "21" are the same numbers as
	/// eTutorialTextStep.QUEST1 to QUEST6. A kind absent from this map would throw in the lookups
	/// that use it.
	/// </summary>
	private System.Collections.Generic.Dictionary<eSecondBattleTutorialText, string> mSecondBattleTutorialTextDict
		= new System.Collections.Generic.Dictionary<eSecondBattleTutorialText, string>
	{
		{ eSecondBattleTutorialText.FRIEND_POWER, "16" },
		{ eSecondBattleTutorialText.BREAK_POINT, "17" },
		{ eSecondBattleTutorialText.TREASURE, "18" },
		{ eSecondBattleTutorialText.BOSS, "19" },
		{ eSecondBattleTutorialText.BREAK_ATTACK, "20" },
		{ eSecondBattleTutorialText.FRIEND_POWER_2, "21" }
	};

	// 2戦目の説明が表示されたかどうか
	public bool[] mIsSecondBattleTutorialDraw;

	/// <summary>
	/// Static, so the step outlives this object and is seen by every instance; Awake overwrites all
	/// three from the saved account step.
	/// </summary>
	public static eTutorialTextStep mTextStep = eTutorialTextStep.PLAYER_ATK;
	public static eTutorialFrameStep mFrameStep = eTutorialFrameStep.PLAYER_ATK;
	public static eTutorialStep mStep = eTutorialStep.PLAYER_ATK;

	// 勝利力→敵援護→確認  の流れのためのカウント
	private int mFriendPowerStep = 0;

	public TutorialFrameController TutorialFrame;

	/// <summary>
	/// Raised from outside; Update consumes it at most once per frame by calling TapEvent and
	/// clearing it, so several raises in one frame count as one tap.
	/// </summary>
	public static bool isNextStep;

	/// <summary>
	/// Splits TEAMENTER into two taps: the first reshows the bubble, the second presses the team
	/// start button and resets this flag.
	/// </summary>
	bool nextSubStep = false;


	/// <summary>
	/// Maps saved account steps 1 to 4 onto starting points. Step 3 resumes text and logic at
	/// NEXTHOME but parks the frame counter at END_TUTORIAL until the NEXTHOME2 tap resets it. Any
	/// other value only logs, leaving the static counters as they were.
	/// </summary>
	private void Awake()
	{
		switch(Account.getTutorial.Step)
		{
		case 1:
			mStep = eTutorialStep.PLAYER_ATK;
			mTextStep = eTutorialTextStep.PLAYER_ATK;
			mFrameStep = eTutorialFrameStep.PLAYER_ATK;
			break;
		case 2:
			mStep = eTutorialStep.GET_CARD;
			mTextStep = eTutorialTextStep.GET_CARD;
			mFrameStep = eTutorialFrameStep.GET_CARD;
			break;
		case 3:
			mStep = eTutorialStep.NEXTHOME;
			mTextStep = eTutorialTextStep.NEXTHOME;
			mFrameStep = eTutorialFrameStep.END_TUTORIAL;
			break;
		case 4:
			mStep = eTutorialStep.NONE;
			mTextStep = eTutorialTextStep.NONE;
			mFrameStep = eTutorialFrameStep.NONE;
			break;
		default:
			Debug.LogError("ERROR : Account.getTutorial.Step {0}", Account.getTutorial.Step);
			break;
		}

        // チュートリアル
        mIsSecondBattleTutorialDraw = new bool[(int)eSecondBattleTutorialText.SECOND_BATTLE_TUTORIAL_MAX];
        for (int i = 0; i < mIsSecondBattleTutorialDraw.Length; i++ )
        {
            mIsSecondBattleTutorialDraw[i] = false;
        }
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isNextStep)
		{
			TapEvent();
			isNextStep = false;
		}
	}

	public eTutorialFrameStep getTutorialFrameStep()
	{
		return mFrameStep;
	}

	/// <summary>
	/// Shows the bubble for the current mTextStep, using its value as a string for the speech key:
	/// for example, PLAYER_ATK (1) reads entry "1" with picture tutorial_image_01. offsetY moves
	/// the "draw" panel vertically. While it is shown, a battle is paused and the lobby tutorial is
	/// told a window is open; TapEvent undoes both.
	/// </summary>
	public void SetActive(float offsetY = 0f)
	{
		gameObject.SetActive(true);

		// json取得
		var tmp = ISettingGetter<LitJson.JsonData, TutorialSpeech>.GetAll();	//高速化
		int cnt = (int)mTextStep;
		// When the step value is not below the number of speech entries, the object is still
		// activated but its text, picture, position and pause are left untouched.
		if (cnt < tmp.Count)
		{
			TutorialSpeech speech = tmp[cnt.ToString()];

			// 吹き出しテキストの書き換え
			UILabel sentenceLabel = gameObject.transform.Find("draw/Label").GetComponent<UILabel>();
			if (sentenceLabel != null)
			{
				sentenceLabel.text = speech.massage;
			}

			// 画像の書き換え
			GameObject imageFrame = gameObject.transform.Find("draw/image_frame").gameObject;
			// Only the first three battle text steps have a picture; every other step hides the
			// image frame so that an earlier picture does not linger.
			switch (mTextStep)
			{
			case eTutorialTextStep.PLAYER_ATK:
				imageFrame.SetActive(true);
				UISprite images1 = imageFrame.transform.Find("image").GetComponent<UISprite>();
				images1.spriteName = "tutorial_image_01";
				break;
			case eTutorialTextStep.ENEMY_ATK:
				imageFrame.SetActive(true);
				UISprite images2 = imageFrame.transform.Find("image").GetComponent<UISprite>();
				images2.spriteName = "tutorial_image_02";
				break;
			case eTutorialTextStep.ELEMENT:
				imageFrame = gameObject.transform.Find("draw/image_frame").gameObject;
				imageFrame.SetActive(true);
				UISprite images3 = imageFrame.transform.Find("image").GetComponent<UISprite>();
				images3.spriteName = "tutorial_image_05";
				break;
			default:
				imageFrame.SetActive(false);
				break;
			}

			GameObject draw = gameObject.transform.Find("draw").gameObject;
			draw.transform.localPosition = new Vector3(0f, offsetY, 0f);

			if(SystemBase<BattleSystem>.Instance != null)
			{
				SystemBase<BattleSystem>.Instance.ReqPause(true);
			}

			if(SystemBase<LobbyTutorialSystem>.Instance != null)
			{
				SystemBase<LobbyTutorialSystem>.Instance.mIsWindowActive = true;
			}
		}
	}

	/// <summary>
	/// Shows one second-battle hint chosen by kind rather than by mTextStep, and records it as
	/// shown. Unlike the other overload, it explicitly enables the "draw" panel, which
	/// ActiveWindow(false) may have hidden, and it does not set the lobby tutorial's window flag.
	/// </summary>
	public void SetActive(TutorialWindowController.eSecondBattleTutorialText TextKind, float offsetY = 0f)
	{
		gameObject.SetActive(true);

		// json取得
        var tmp = ISettingGetter<LitJson.JsonData, TutorialSpeech>.GetAll();	//高速化
        TutorialSpeech speech = tmp[mSecondBattleTutorialTextDict[TextKind]];

        // 吹き出しテキストの書き換え
        UILabel sentenceLabel = gameObject.transform.Find("draw/Label").GetComponent<UILabel>();
        if (sentenceLabel != null)
        {
            sentenceLabel.text = speech.massage;
        }

        // 画像の書き換え
        GameObject imageFrame = gameObject.transform.Find("draw/image_frame").gameObject;
        switch (TextKind)
        {
            case eSecondBattleTutorialText.FRIEND_POWER:
                imageFrame.SetActive(true);
                UISprite images1 = imageFrame.transform.Find("image").GetComponent<UISprite>();
                images1.spriteName = "tutorial_image_03";
				// mFriendPowerStep goes from 0 to 1 here. The next TapEvent sees 1, swaps in
				// FRIEND_POWER_2 and moves it to 2, so only the first showing gets a follow-up.
				mFriendPowerStep++;
                break;
            case eSecondBattleTutorialText.BREAK_POINT:
                imageFrame.SetActive(true);
                UISprite images2 = imageFrame.transform.Find("image").GetComponent<UISprite>();
                images2.spriteName = "tutorial_image_04";
                break;
            default:
                imageFrame.SetActive(false);
                break;
        }

        GameObject draw = gameObject.transform.Find("draw").gameObject;
		draw.SetActive(true);
        draw.transform.localPosition = new Vector3(0f, offsetY, 0f);

		if(SystemBase<BattleSystem>.Instance != null)
		{
			SystemBase<BattleSystem>.Instance.ReqPause(true);
		}

		mIsSecondBattleTutorialDraw[(int)TextKind] = true;
	}

	/// <summary>
	/// Handles one tap in three mutually exclusive ways: the pending friend-power follow-up, a
	/// battle step, or a lobby step. Unless a branch returns early, the tap ends by releasing the
	/// battle pause, clearing the lobby window flag and hiding this window.
	/// </summary>
	public void TapEvent()
	{
		// 戦闘中に勝利力が出たら
		if(mFriendPowerStep == 1)
		{
			// json取得
			var tmp = ISettingGetter<LitJson.JsonData, TutorialSpeech>.GetAll();	//高速化
			// Replaces the text in the open bubble and returns early, so the window stays visible
			// and the battle stays paused until the next tap.
			TutorialSpeech speech = tmp[mSecondBattleTutorialTextDict[eSecondBattleTutorialText.FRIEND_POWER_2]];

			// 吹き出しテキストの書き換え
			UILabel sentenceLabel = gameObject.transform.Find("draw/Label").GetComponent<UILabel>();
			if (sentenceLabel != null)
			{
				sentenceLabel.text = speech.massage;
			}

			mFriendPowerStep++;
			mIsSecondBattleTutorialDraw[(int)eSecondBattleTutorialText.FRIEND_POWER_2] = true;
			// The follow-up tap also advances all three counters, like an ordinary battle tap.
			mTextStep++;
			mStep++;
			mFrameStep++;
			return;
		}
		else if(SystemBase<BattleSystem>.Instance != null)
		{
			// In battle, every tap moves all three counters forward by one before deciding what to
			// show next.
			mTextStep++;
			mStep++;
			mFrameStep++;
			
			// The break-attack hint appears at most once, on the first tap that finds the break
			// gauge full; returning here keeps the window open with that text at offset -220.
			if (!SystemBase<TutorialWindowController>.Instance.mIsSecondBattleTutorialDraw[(int)TutorialWindowController.eSecondBattleTutorialText.BREAK_ATTACK]
			   && SystemBase<BattleSystem>.Instance.IsBreakShotGaugeMax())
			{
				SystemBase<TutorialWindowController>.Instance.SetActive(TutorialWindowController.eSecondBattleTutorialText.BREAK_ATTACK, -220);

				 //戦闘終了の際は、wallActiveをfalseにしたはずですが、ちゃんと処理していないので、戦闘開始時false/戦闘終了時にtrueとしています
				SystemBase<TutorialFrameController>.Instance.isWall = true;
				SystemBase<TutorialFrameController>.Instance.SetActive(1);
				SystemBase<TutorialWindowController>.Instance.TouchWallActive(false);
				return;
			}
			else if(SystemBase<TutorialWindowController>.Instance.getTutorialFrameStep() == eTutorialFrameStep.SPSKILL)
			{
				SystemBase<TutorialWindowController>.Instance.SetActive(0);
				SystemBase<BattleSystem>.Instance.IsForceSkillSeal = false;
				SystemBase<TutorialFrameController>.Instance.SetActive((int)eTutorialFrameStep.NONE);
				return;
			}
		}		
		else
		{
			// In lobby steps, the frame controller's isWall and this window's touch wall are
			// always set to opposite states.
			switch(mStep)
			{
			case eTutorialStep.GET_CARD:
				// GET_CARD is 6, so the frame receives index 5.
				int gettool_btn = (int)mStep - 1;
				SystemBase<TutorialFrameController>.Instance.SetActive(gettool_btn);
				SystemBase<TutorialFrameController>.Instance.isWall = true;
				TouchWallActive(false);
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.QUESTJUMP:
				APEvent_Lobby_Home.ChangeState("LLState_Lobby_QuestMode");
				int gettool_btn2 = (int)mStep - 1;
				SystemBase<TutorialFrameController>.Instance.SetActive(gettool_btn2);
				SystemBase<TutorialFrameController>.Instance.isWall = false;
				TouchWallActive(true);
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.STORY:
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.EVENT:
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.COOP:
				int coop = (int)mStep - 1;
				SystemBase<TutorialFrameController>.Instance.SetActive(coop);
				SystemBase<TutorialFrameController>.Instance.isWall = true;
				TouchWallActive(false);
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.STORYJUMP:
				APEvent_Lobby_Home.ChangeState("LLState_Lobby_StoryDungeon");
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.SUBQUESTJUMP:
				// The quest map object must already be loaded, because the result of the find is
				// used without a null check; the first spot of the first page is clicked.
				GameObject dungeonPageObj2 = GameObject.Find("Lobby_Dungeon");
				APEvent_QuestMap dungeonPageEvent2 = dungeonPageObj2.transform.FindChild("UILayerNonCamera/Panel/MapRoot/:Loader/:Item/scrollview/grid/page_01/spot_01/spot").GetComponent<APEvent_QuestMap>();
				dungeonPageEvent2.OnClick();
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			case eTutorialStep.FRIENDJUMP:
				int friendjump = (int)mStep - 1;
				SystemBase<TutorialFrameController>.Instance.SetActive(friendjump);
				SystemBase<TutorialFrameController>.Instance.isWall = false;
				TouchWallActive(true);

				GameObject subQuestObj = GameObject.Find("Lobby_DungeonSubMenu");
				APEvent_Lobby_DungeonSubMenu subQuestEvent = subQuestObj.transform.FindChild("UILayerNonCamera/UI_layout_quest_eventpart_sub/scroll_view/:extraPanel/:item.0001").GetComponent<APEvent_Lobby_DungeonSubMenu>();
				subQuestEvent.Event_Select_EntryOf_MenuSub_Item();
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			// Hides the bubble and advances no counter.
			case eTutorialStep.FRIENDSELECT:
				int friendselect = (int)mStep - 1;
				SystemBase<TutorialFrameController>.Instance.SetActive(friendselect);
				SystemBase<TutorialFrameController>.Instance.isWall = true;
				TouchWallActive(false);
				ActiveWindow(false);
				break;
			case eTutorialStep.TEAMENTER:
				if(!nextSubStep)
				{
					ActiveWindow(true);
					nextSubStep = true;
				}
				else
				{
					GameObject teamObj = GameObject.Find("Lobby_DungeonTeamselect");
					APEvent_Lobby_DungeonTeamselect teamEvent = teamObj.transform.FindChild("QuestUILayerNonCamera/UI_layout_team_select/btn_start").GetComponent<APEvent_Lobby_DungeonTeamselect>();
					teamEvent.Event_Select_Entry();
					nextSubStep = false;
					// Only the logic counter is reset; text and frame stay at TEAMENTER, and with
					// mStep at NONE, later lobby taps match no case.
					mStep = eTutorialStep.NONE;
				}
				break;
			// NEXTHOME spans three text values under one logic step. The first tap moves text from
			// 22 to 23. At NEXTHOME2, a player who already has the card jumps all three counters
			// to GACHAJUMP with frame index 18-2=16; otherwise text becomes NEXTHOME3, frame
			// becomes NEXTHOME, and the index is 16-2=14. The third tap moves text to 25 and logic
			// and frame to 17.
			case eTutorialStep.NEXTHOME:
				if(mTextStep == eTutorialTextStep.NEXTHOME)
				{
					mTextStep++;
				}
				else if(mTextStep == eTutorialTextStep.NEXTHOME2)
				{
					if(Account.getTutorial.isGetCard)
					{
						mStep = eTutorialStep.GACHAJUMP;
						mTextStep = eTutorialTextStep.GACHAJUMP;
						mFrameStep = eTutorialFrameStep.GACHAJUMP;
						int friend_manager_btn = (int)mStep - 2;
						SystemBase<TutorialFrameController>.Instance.isWall = true;
						SystemBase<TutorialFrameController>.Instance.SetActive(friend_manager_btn);
						TouchWallActive(false);
					}
					else
					{
						mTextStep++;
						mFrameStep = eTutorialFrameStep.NEXTHOME;
						int friend_manager_btn = (int)mStep - 2;
						SystemBase<TutorialFrameController>.Instance.isWall = true;
						SystemBase<TutorialFrameController>.Instance.SetActive(friend_manager_btn);
						TouchWallActive(false);
					}
				}
				else
				{
					mTextStep++;
					mStep++;
					mFrameStep++;
					APEvent_Lobby_Home.ChangeState("LLState_Lobby_PresentBox");
				}
				break;
			case eTutorialStep.PRESENT:
				mTextStep++;
				mStep++;
				mFrameStep++;
				// The counters already point at GACHAJUMP before the first item in the present box
				// is received through its fixed path.
				GameObject presentObj = GameObject.Find("Lobby_PresentBox");
				PresentListItem presentEvent = presentObj.transform.FindChild("UILayerNonCamera/PresentBox/scroll_view/grid/item_0000").GetComponent<PresentListItem>();
				presentEvent.OnReceiptPresent();
				break;
			case eTutorialStep.GACHAJUMP:
				mTextStep++;
				mStep++;
				mFrameStep++;
				APEvent_Lobby_Home.ChangeState("LLState_Lobby_Gasha");
				break;
			case eTutorialStep.GACHAENTER:
				// Records progress on the account before pressing the single-draw button. Text and
				// logic counters are not advanced here, while the frame counter is parked at
				// END_TUTORIAL.
				Account.AddTutorialStep();

				GameObject gachaTopObj5 = GameObject.Find("Lobby_Gasha");
				GachaTopItem gachaTopEvent = gachaTopObj5.transform.FindChild("UILayerNonCamera/gacha_top/gacha_top_menu/page_right").GetComponent<GachaTopItem>();
				gachaTopEvent.OnTutorialButtonOnce();
				TouchWallActive(false);
				ActiveWindow(false);

				mFrameStep = eTutorialFrameStep.END_TUTORIAL;
				break;
			case eTutorialStep.GACHAGET:
				// Finishes the account tutorial first. GACHAGET is 20, so the frame index is 19,
				// with the frame wall off and this window's wall on before the OK button is
				// pressed.
				Account.FinishTutorial();

				GameObject getCardObj = GameObject.Find("GetCard");
				APEvent_GetCard getCardEvent = getCardObj.transform.FindChild("UILayer/Panel/GetCard_SuperRare/ok_btn").GetComponent<APEvent_GetCard>();
				int get_card_window = (int)mStep - 1;
				SystemBase<TutorialFrameController>.Instance.isWall = false;
				SystemBase<TutorialFrameController>.Instance.SetActive(get_card_window);
				TouchWallActive(true);
				getCardEvent.Event_GetCard_OK();
				mTextStep++;
				mStep++;
				mFrameStep++;
				break;
			// Only text and logic advance; the frame counter stays where it was.
			case eTutorialStep.HENSEIJUMP:
				mTextStep++;
				mStep++;
				break;
			case eTutorialStep.HENSEI:
				// Hands off to LobbyTutorialSystem.EndTutorial and leaves every counter unchanged.
				SystemBase<LobbyTutorialSystem>.Instance.EndTutorial();
				break;
			case eTutorialStep.END_TUTORIAL:
				break;
			}
		}

		// Releases the pause that SetActive requested; this runs on every tap that reaches this
		// point.
		if(SystemBase<BattleSystem>.Instance != null)
		{
			SystemBase<BattleSystem>.Instance.ReqPause(false);
		}

		if (SystemBase<LobbyTutorialSystem>.Instance != null)
		{
			SystemBase<LobbyTutorialSystem>.Instance.mIsWindowActive = false;
		}

		// 非表示にする
		gameObject.SetActive(false);
		// The frame controller is hidden as well, but only when its IsHide is set.
		if (SystemBase<TutorialFrameController>.Instance.IsHide)
		{
			SystemBase<TutorialFrameController>.Instance.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Toggles only the "draw" child, leaving this object's own active state alone.
	/// </summary>
	public void ActiveWindow(bool active)
	{
		GameObject draw = gameObject.transform.FindChild("draw").gameObject;
		draw.SetActive(active);
	}

	/// <summary>
	/// Toggles the "draw/wall" child that sits inside the bubble panel.
	/// </summary>
	public void TouchWallActive(bool active)
	{
		GameObject wall = gameObject.transform.FindChild("draw/wall").gameObject;
		wall.SetActive(active);
	}
	
	/// <summary>
	/// Hides the whole window object, including its "draw" panel.
	/// </summary>
	public void InitSetting()
	{
		gameObject.SetActive(false);
	}
}
