/*
 * Sets up the element to send SetAtlas to an AdvCharacterSettings component, passing atlas and
 * sprite names built from the cut-in id, and defaults the sprite colour to opaque white.
 */
using UnityEngine;

public class LPDAppCutinSprite : LPDDefault
{
	public LPDAppCutinSprite() : base()
	{
	}
	
	public override void preAction()
	{
		base.preAction();

		element.Component = "AdvCharacterSettings";
		element.SendMessage = "SetAtlas";
		// For CutinID 5 this gives "charaAtlas5,Skill_chara_5", the same "charaAtlas" + id form
		// that LPDAppCutinAtlas uses to name its element.
		element.SendMessage_Parameter = "charaAtlas" + element.CutinID + ",Skill_chara_" + element.CutinID;

		if(element.UISprite_Color == null)
		{
			element.UISprite_Color = "1, 1, 1, 1";
		}
	}
	
	public override void PostAction()
	{
		base.PostAction();
	}
};
