/*
 * Polls QueboxCollection every frame, which drives the waits queued by LoadLocation.
 */
using System.Collections;

public class MUTaskCheckQue : IMainframeUpdateTask
{
	public MUTaskCheckQue(){}

	public IEnumerator play (object[] args = null)
	{
		while(true){
			QueboxCollection.Invoke();
			yield return true;
		}
	}
}
