/*
 * Inquiry state that adds nothing to its generic base behaviour.
 */
using UnityEngine;

public class LLState_Inquiry : LLState_Base<Inquiry>
{
	public LLState_Inquiry () : base()
	{
	}

	#region IExecuteState overrides

	#endregion
}
