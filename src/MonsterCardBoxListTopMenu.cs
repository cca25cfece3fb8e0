/*
 * Sets up the card box list's top menu on awake: finds the MonsterCardBox on its parent, registers
 * itself there, and sets its title from a localized message.
 */
using UnityEngine;

public class MonsterCardBoxListTopMenu : TrnMonsterListTopMenuBase
{
	MonsterCardBox cardboxRoot;

	public MonsterCardBoxListTopMenu()
	{
	}

	#region MonoBehaviour methods

	protected override void awakeControll()
	{
        base.awakeControll();

        this.cardboxRoot = base.transform.parent.GetComponent<MonsterCardBox>();

        if (this.cardboxRoot != null)
        {
            this.cardboxRoot.SetCardBoxListTopMenu(this);
        }

        string[] titleParts = Messages.get(LocationEntityBase<Lobby_Monster>.getInstance().transform, "Monster.CardBoxTitle", new object[0]).Split(new char[] { ',' });

        if (titleParts != null)
        {
            // Split always yields at least one part, so a message without commas becomes the whole
            // title.
            this.SetTitle(titleParts[0]);
        }
    }

	#endregion
}
