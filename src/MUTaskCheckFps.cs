/*
 * Debug overlay task. While a log instance exists, it clears the log each interval. When the debug
 * level is above zero, it writes the log-view flag plus the frame rate, memory and loading
 * sections, or a false line for each section that is turned off. The log is fetched once at start;
 * if it is null, the loop ends at once.
 */
using System.Collections;

public class MUTaskCheckFps : IMainframeUpdateTask
{
	PlayebleDebugLog Log;

	public MUTaskCheckFps(){}
	public IEnumerator play (object[] args = null)
	{
		Log = PlayebleDebugLog.getInstance();
		while (true) {
			if(Log != null){
				Log.Clear();

				if(LoaderSetting.instance.Debug_LoadPrefab_Level > 0){
					Log.text = string.Format("LogWrite      : {0}", Debug.isLogView);

					if(LoaderSetting.instance.mIMainframeUpdateTask.FrameRate){
						getFrameRate();
					}else{
						Log.text = "FrameRate      : false";
					}
					if(LoaderSetting.instance.mIMainframeUpdateTask.MemoryInfo){
						getMemoryInfo();
					}else{
						Log.text = "MemoryInfo     : false";
					}
					if(LoaderSetting.instance.mIMainframeUpdateTask.LoadingMessage){
						getLoadingMessage();
					}else{
						Log.text = "LoadingMessage : false";
					}

				}
				// The wait sits inside the non-null branch only; with no log the loop breaks
				// instead.
				yield return new UnityEngine.WaitForSeconds(LoaderSetting.check_fps_interval);
			}else{
				break;
			}
		}
	}
	void getFrameRate ()
	{
		// Based on the last frame only; e.g. a deltaTime of 0.02 gives 50.
		Log.text = "FPS : " + (1.0f / UnityEngine.Time.deltaTime);
	}
	void getMemoryInfo ()
	{
		Log.text = string.Format("System.GC.GetTotalMemory: {0} MB", (float)(System.GC.GetTotalMemory(false) / (1024*1024)));
		// usedHeapSize is in bytes and is converted; systemMemorySize is already in megabytes.
		Log.text = string.Format("Heap: {0} / {1} MB", UnityEngine.Profiler.usedHeapSize / (1024*1024), (UnityEngine.SystemInfo.systemMemorySize));
		Log.text = string.Format("graphicsMemorySize: {0} MB", (float)(UnityEngine.SystemInfo.graphicsMemorySize / 1));
		Log.text = string.Format("systemMemorySize: {0} MB", (float)(UnityEngine.SystemInfo.systemMemorySize / 1));
		
		Log.text = string.Format("ScreenSize: {0} x {1}", UnityEngine.Screen.width ,UnityEngine.Screen.height);
	}
	void getLoadingMessage ()
	{
		System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<LoadBase.LoadingStatus>> LoadingCached = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<LoadBase.LoadingStatus>>();
		LoadBase.LoadingStatus[] list = LoadBase.getLoadingStatus();
		foreach (LoadBase.LoadingStatus item in list) {
			// Groups statuses by the integer value of their type.
			if(!LoadingCached.ContainsKey((int)item.type)){LoadingCached.Add((int)item.type, new System.Collections.Generic.List<LoadBase.LoadingStatus>());}
			LoadingCached[(int)item.type].Add(item);
		}
		Log.text = "\n\n--------------------------------------";
		Log.text = "Load Status";
		Log.text = "--------------------------------------";
		Log.text = string.Format("Loading...isLoading   :  {0}", LoadBase.isLoading());
		// Walks keys from 0 up to the count of enum names minus one; e.g. with three names, keys
		// 0, 1 and 2 each print their first status or a dash line.
		for (int i = 0; i < System.Enum.GetNames(typeof(LoadBase.LoadingStatus.StatusType)).Length; i++) {
			Log.text = LoadingCached.ContainsKey(i) && LoadingCached[i].Count > 0 ? string.Format("{0}   :    {1}"
			                                                                                      , LoadingCached[i][0].type
			                                                                                      , LoadingCached[i][0].name)
				: "   -------------   ";
		}
	}
}
