/*
 * Platform startup settings: execute applies the frame rate and asset cache limits from
 * LoaderSetting, then logs the cache state, and subclasses call it before their own setup.
 */
using UnityEngine;
using Com.Fennera.SDK;

public abstract class IPlayerSetting
{
    protected const int GAME_ID = 1;
	protected const string SERVER_URL = "*.game-server.example";
    protected const bool IsEnableSSLCheck = true;
    protected const bool IsEnableSSLRootCheck = false;

	public virtual void execute ()
	{
		Application.targetFrameRate = LoaderSetting.instance.targetFrameRate;
		
		// A negative setting leaves Unity's own cache value untouched.
		if(LoaderSetting.instance.expirationDelay >= 0){ 
			Caching.expirationDelay = LoaderSetting.instance.expirationDelay;
		}

		if(LoaderSetting.instance.maximumAvailableDiskSpace >= 0){
			// The setting is in megabytes; e.g. 200 becomes 209,715,200 bytes.
			Caching.maximumAvailableDiskSpace = LoaderSetting.instance.maximumAvailableDiskSpace * 1024 * 1024;
		}

		Debug.Log("* Caching.expirationDelay:{0} Day\n* Caching.maximumAvailableDiskSpace: {1}/{2} MB " + "\n{3}"
		          , Caching.expirationDelay/60/60/24
		          , Caching.spaceOccupied/1024/1024
		          , Caching.maximumAvailableDiskSpace/1024/1024
		          , null);
	}
}
