/*
 * Location base that adds a save file and a message table. The pre-action creates the SaveGame and
 * adds any stream-loading components, and loading waits until that collection reports finished.
 * The post-action sets the message table before releasing the default progress handle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public abstract class LocationDefault<T> : LocationEntityBase<T> where T : class {
	protected LocationDefault(){}
	protected virtual string getSaveDataVersion ()
	{
		return LoaderSetting.instance.SAVEGAME_VERSION;
	}
	protected SaveGame save_instance{get; private set;}
	public static SaveGame getSaveInstance ()
	{
		// Needs a loaded first instance of this type; otherwise the cast yields null and the
		// access throws.
		return (LocationEntityBase<T>.getInstance() as LocationDefault<T>).save_instance;
	}

//******* override ***********
	public override string AutoComponentName(){
		return base.name;
	}

	public virtual void setMessageTable ()
	{
		Messagetable = Messages.table(typeof(T).ToString());
	}

	public override void AutoComponentPreAction ()
	{
		// LoadLocation names the GameObject after T, so the save file is keyed by type name.
		save_instance = new SaveGame(base.name, getSaveDataVersion());

		if(getLSUserCollectionClass() != null){
			foreach (var item in getLSUserCollectionClass().List()) {
				Component c = base.gameObject.AddComponent(item);
				AddLSUserCollectionAfter(item, c);
			}
		}
	}
	/**
	 * セーブデータをロードするのに、誰かを待つ
	 */
	public override bool AutoComponentPreActionFinished ()
	{
		var collection = getLSUserCollectionClass();
		return ((collection != null) ? collection.isFinished() : true);
	}
	public override void AutoComponentPostAction ()
	{
		setMessageTable();
		base.AutoComponentPostAction ();
	}

//******* virtual ***********
	virtual protected ILoadStreamUserCollection<T> getLSUserCollectionClass(){
		return null;
	}
	virtual public void AddLSUserCollectionAfter (Type c, Component component)
	{
	}
}
