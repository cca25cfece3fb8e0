/*
 * Boot location whose load list comes from a lazily created LSUser_BootFrame bound to its game
 * object. On Start it disables the outside frame, turns off recording and stops all audio if the
 * audio manager exists.
 */
using UnityEngine;

public class BootFrame : LocationDefault<BootFrame>
{
	public override void setMessageTable(){}

	protected override ILoadStreamUserCollection<BootFrame> getLSUserCollectionClass()
	{
		return (collection as ILoadStreamUserCollection<BootFrame>);
	}

	private object _collection = null;
	private object collection
	{
		get{
			if(_collection == null){
				_collection = new LSUser_BootFrame<BootFrame>{
					gameObject = this.gameObject,
				};
			}
			return _collection;
		}
	}
	void Start()
	{
		OutSideFrameControll.FrameEnable = false;
		LobiRecSetting.RecMode = LobiRecSetting.Mode.None;
		LobiRecSetting.isRec = false;

		if(SystemBase<AudioManager2>.Instance != null){
			SystemBase<AudioManager2>.Instance.StopAll();
		}
	}
}
