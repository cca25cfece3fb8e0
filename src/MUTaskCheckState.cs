/*
 * Calls BackGroundFrame.checkState forever, each time after the interval and then the end of that
 * frame.
 */
using System.Collections;
using UnityEngine;

public class MUTaskCheckState : IMainframeUpdateTask
{
	public MUTaskCheckState(){}
	public IEnumerator play (object[] args = null)
	{
		while (true) {
			BackGroundFrame.checkState();
			yield return new WaitForSeconds(LoaderSetting.check_state_interval);
			yield return new WaitForEndOfFrame();
		}
	}
}
