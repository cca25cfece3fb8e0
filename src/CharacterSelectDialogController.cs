/*
 * Keeps the one live instance in a static field, set in Awake and cleared in OnDestroy. A
 * character button's click takes the number after "chara_" in its name and passes it to the
 * decision dialog.
 */
using UnityEngine;

/// <summary>
/// チュートリアルの最初のキャラ選び。キャラのボタン (名前が chara_{id}、id は 21/31/41) で確認のダイアログを出す
/// </summary>
public class CharacterSelectDialogController : MonoBehaviour
{
	static CharacterSelectDialogController mInstance;

	public static CharacterSelectDialogController getInstance()
	{
		return mInstance;
	}

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		mInstance = null;
	}

	public void InitSetting()
	{
		mInstance.gameObject.SetActive(false);
	}

	void Event_Select_Chara(GameObject button)
	{
		DecideCharacterDialogController.getInstance().SetActive(int.Parse(button.name.Replace("chara_", "")));
	}
}
