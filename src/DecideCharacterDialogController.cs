/*
 * Shows a confirmation for a chosen character card. On Yes, it waits for the init-game data to
 * load, stores the choice and sets the next state: the login check when the tutorial is skipped,
 * or the tutorial quest otherwise. The static instance is set in Awake and cleared in OnDestroy,
 * so getInstance returns it only while the object exists.
 */
using System;
using UnityEngine;

public class DecideCharacterDialogController : MonoBehaviour
{
	private static DecideCharacterDialogController mInstance;
	public int mInventoryID;

	public static DecideCharacterDialogController getInstance()
	{
		return mInstance;
	}

	void Awake()
	{
		mInstance = this;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	public void InitSetting()
	{
		mInstance.gameObject.SetActive(false);
	}

	public void SetActive(int InventoryID)
	{
		mInstance.mInventoryID = InventoryID;
		mInstance.gameObject.SetActive(true);
		// The card sprite is found by a fixed child path and given the atlas for the chosen
		// inventory ID.
		UISprite dummy = mInstance.gameObject.transform.Find("UI_layout_tutorial_card/card").GetComponent<UISprite>();	//モデル画像表示用ダミー
		if (dummy != null)
		{
			SystemBase<CardResManager>.Instance.SetupAtlas(mInventoryID, dummy);
		}
	}

	public void PushYesButton()
	{
		// The queue key joins the object's string form with its hash code.
		string que_hash = this.gameObject.ToString() + this.gameObject.GetHashCode();
		LocationEntityBase<Tutorial>.getInstance().gameObject.AddComponent<LoadJsons_InitGame>();
		QueboxCollection.createQueboxAndAddQue(que_hash, () => {
				return
						(ILoadJsonUserNlib<JsonData_InitGameDummy, InitGameResult>.GetInstance () != null)
						&& ILoadJsonUserNlib<JsonData_InitGameDummy, InitGameResult>.GetInstance ().isLoaded ();
			},
			() => {
				mInstance.gameObject.SetActive(false);
				CharacterSelectDialogController.getInstance().gameObject.SetActive(false);
				Account.SetDecideCharID(mInstance.mInventoryID);
				// The step is advanced only from 0, so taking this path again leaves a later
				// tutorial step unchanged.
				if (Account.getTutorial.Step == 0)
				{
					Account.AddTutorialStep();
				}

				LoadStreamPolling.Create<LoadJsons_OwnerProfile> (ILoadJsonUserNlib<JsonData_OwnerProfile, UserProfile>.GetInstance () as LoadJsons_OwnerProfile);

				if (TutorialSkipController.IsSkip)
				{
					//チュートリアルスキップ処理
					Account.ForceEndTutorial();
					BackGroundFrame.next_state = new LLState_LoginCheck();
				}
				else
				{
					//チュートリアル本編へ
					System.Action completion = ()=>{};
					// The enemy setup type reuses the chosen inventory ID before the next state is
					// set to a sequence holding the quest with map, part and quest IDs of 0.
					LoadJsons_EnemySetting.Type = mInstance.mInventoryID;
					BackGroundFrame.next_state = new LLState_VSequence( typeof( LLState_LoginCheck ), completion, new LLState_Quest( new QuestCheckTelegram(){ mapid = 0, partid = 0, questid = 0 } ) );
				}
			}
		);
	}

	public void PushNoButton()
	{
		mInstance.gameObject.SetActive(false);
	}
}
