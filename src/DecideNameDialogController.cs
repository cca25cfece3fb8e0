/*
 * Runs the tutorial name-entry dialog. It fills in a default name, sends the entered name through
 * a LoadJsons_ChangeNickName component and waits in a queue until that load finishes. It then maps
 * the returned status to a message. A success or an unchanged name closes this dialog and shows
 * the character selection; every other status opens a message dialog built from a comma-separated
 * text entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DecideNameDialogController : MonoBehaviour
{
	static DecideNameDialogController mInstance;

	private readonly string DEFAULT_NAME = "激鬥";

	public static DecideNameDialogController getInstance()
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
		UILabel label_name = mInstance.gameObject.transform.Find("UI_layout_tutorial_name/popup_window/field_name/Label_name").GetComponent<UILabel>();	//テキストラベル
		label_name.text = DEFAULT_NAME;

		UIInput input_name = mInstance.gameObject.transform.Find("UI_layout_tutorial_name/popup_window/field_name").GetComponent<UIInput>();				//入力フィールド
		input_name.value = DEFAULT_NAME;
		input_name.characterLimit = 0;

	}

	public void PushOKButton()
	{
		UIInput input_name = mInstance.gameObject.transform.Find("UI_layout_tutorial_name/popup_window/field_name").GetComponent<UIInput>();				//入力フィールド

		// An emptied field falls back to the default name, so this path never sends an empty
		// nickname.
		if( string.IsNullOrEmpty( input_name.value ) )
		{
			input_name.value = DEFAULT_NAME;
		}

		ChangeNickName( input_name.value );
	}

	private void ChangeNickName( string nickname )
	{
		LoadJsons_ChangeNickName component = this.gameObject.AddComponent<LoadJsons_ChangeNickName>();
		component.nickname = nickname;
		component.send_auto_suffix = 1;		//連番側を使う

		Action callback = () =>
		{
			DispResult( component.data_status );
		};

		string hash_key = "ChangeNickName";
		// The callback reads data_status from the same component only after its isLoaded check
		// passes.
		QueboxCollection.createQueboxAndAddQue( hash_key, () => { return component.isLoaded(); }, () => { callback(); } );
	}

	private void DispResult( int result )
	{
		// The index picks the body text from the message array. For example, a NicknameLen status
		// gives 7, so messagesArr[7] is shown. Any unlisted status gives 9, so the message entry
		// needs at least ten comma-separated parts.
		int index = 0;
		switch( result )
		{
			case (int)StatusCodes.Code.OK:
				// Indices 1 and 6 are set but never displayed, because OK and NicknameSame take
				// the branches that close the dialog instead.
				index = 1;
				break;
			case (int)StatusCodes.Code.StatusCodes401_CyteMex_NicknameNull:
				index = 3;
				break;
			case (int)StatusCodes.Code.StatusCodes401_CyteMex_NicknameCant:
				index = 4;
				break;
			case (int)StatusCodes.Code.StatusCodes429_CyteMex_ContinueSameRequest:
				index = 5;
				break;
			case (int)StatusCodes.Code.StatusCodes401_CyteMex_NicknameSame:
				index = 6;
				break;
			case (int)StatusCodes.Code.StatusCodes401_CyteMex_NicknameLen:
				index = 7;
				break;
			case (int)StatusCodes.Code.StatusCodes401_CyteMex_NicknameEmoji:
				index = 8;
				break;
			default:
				index = 9;
				break;
		}

		if( result == (int)StatusCodes.Code.OK )
		{
			//正常終了

			ChangeNickName resultParam = LoadJsons_ChangeNickName.getChangeNickNameResult();
			Debug.Log( "NickName : {0}====================================================", resultParam.nickname );
			// The nickname returned in the response, not the typed text, is stored in the owner
			// profile.
			ParameterUserProfile.OwnerProfile.nickname = resultParam.nickname;
			mInstance.gameObject.SetActive( false );
			CharacterSelectDialogController.getInstance().gameObject.SetActive( true );
		}
		else if( result == (int)StatusCodes.Code.StatusCodes401_CyteMex_NicknameSame )
		{
			//キャラ名変更無しの正常終了
			Debug.Log( "NickName NoChanged : {0}====================================================", ParameterUserProfile.OwnerProfile.nickname );
			mInstance.gameObject.SetActive( false );
			CharacterSelectDialogController.getInstance().gameObject.SetActive( true );
		}
		else
		{
			//エラー終了

			string[] messagesArr = Messages.get( LocationEntityBase<Tutorial>.getInstance().transform, "DecideNameDialogController.DispResult" ).Split( ',' );
			// Part 0 is the dialog title and part 2 the submit button text. The button only hides
			// the message dialog, which leaves the name dialog open for another try.
			Dictionary<DialogController.selector, DialogController.Customize> msgTypes = new Dictionary<DialogController.selector, DialogController.Customize>()
			{
				{ DialogController.selector.submit, new DialogController.Customize(){ text = messagesArr[2], action = delegate { DialogController.setActive( false ); }}},
			};

			DialogController.setActive( messagesArr[0], messagesArr[index], msgTypes );
		}
	}
}
