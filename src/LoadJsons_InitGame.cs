/*
 * Starts the game by posting the inventory_id taken from DecideCharacterDialogController. That
 * controller's instance must exist when the post parameters are built, or reading mInventoryID
 * fails.
 */
using System.Collections.Generic;

/// <summary>
/// ゲーム開始 (InitGame)。チュートリアルで選んだ最初のキャラ (DecideCharacterDialogController) を送る
/// </summary>
public class LoadJsons_InitGame : ILoadJsonUserNlib<JsonData_InitGameDummy, InitGameResult>
{
	public override string getMyApiName()
	{
		return ApiTarget.Name.InitGame.ToString();
	}

	protected override Dictionary<string, object> getNlibPostParameter()
	{
		return new Dictionary<string, object>() { { "inventory_id", DecideCharacterDialogController.getInstance().mInventoryID } };
	}
}
