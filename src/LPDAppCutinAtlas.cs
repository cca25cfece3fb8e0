/*
 * After the base pre-action runs, strips the fixed prefix from the resource name. It parses what
 * remains as the cut-in id and uses it to pick the asset bundle and the element's name.
 */
using UnityEngine;

public class LPDAppCutinAtlas : LPDDefault
{
	public LPDAppCutinAtlas() : base()
	{
	}
	
	public override void preAction()
	{
		base.preAction();
		
		string res = element.resource;
		// Throws unless the text left after removing the prefix parses as an integer, e.g.
		// "UI_Atlas_Skill_chara_12" gives 12.
		int cutinId = int.Parse(res.Replace("UI_Atlas_Skill_chara_", string.Empty));
		element.assetbundle = UtilityGame.GetCutinAsset(cutinId);
		// The name keeps the unparsed suffix, so "..._012" becomes "charaAtlas012" while the
		// bundle lookup receives 12.
		element.name = "charaAtlas" + res.Replace("UI_Atlas_Skill_chara_", string.Empty);

	}
	
	public override void PostAction()
	{
		base.PostAction();

	}
};
