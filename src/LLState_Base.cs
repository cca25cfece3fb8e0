/*
 * Default state bound to one location type T. Execute loads T through LocationEntityBase, keeps
 * the entity and its GameObject, and registers itself as the entity's state. Close clears that
 * location again. Until Execute has run, the activation methods do nothing or report inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public abstract class LLState_Base<T> : ILocationLoaderOnState where T: LocationEntityBase<T>
{
	/// <summary>
	/// Static, so it is shared by every state for the same T.
	/// </summary>
	public static Type currentChildState{get; protected set;}//最後にクリックしたボタン等を保存しておきたい時とかに
	public Type parentState{get; protected set;}//親がいれば
	public List<Type> childStates{get; protected set;}

	protected LLState_Base():base(){}
	public override void Close ()
	{
		LocationEntityBase<T>.ClearLocation();
	}
	public override void Execute ()
	{
		// The callback runs once T's pre-actions and config are ready, before its configured
		// components are attached.
		location_hundler = LocationEntityBase<T>.LoadLocation(callback);
		location_instance = location_hundler.gameObject;
		(LocationEntityBase<T>.getInstance()).state = this;
	}
	public override void ExecutePreAction ()
	{
	}
	public override void ExecutePostAction ()
	{}

	//***********

	protected Action callback{get;set;}
	public override void callActive ()
	{
		if(location_instance == null){return;}
		location_instance.SetActive(true);
	}
	public override void callNonActive ()
	{
		if(location_instance == null){return;}
		location_instance.SetActive(false);
	}
	public override bool isActive ()
	{
		if(location_instance == null){return false;}
		return location_instance.activeSelf;
	}
	public override void OnBackButton ()
	{
		Debug.Log("on back button");
		Debug.LogWarning("NotImplementedException at {0}", typeof(T));
	}
	//サブステートは持たない(持つステートが上書きする)
	public override ILocationLoaderOnState[] subStateArray ()
	{
		return new ILocationLoaderOnState[0];
	}
	public override void changeSubState (Type t)
	{
		Debug.LogWarning("no sub state {0} at {1}", t, typeof(T));
	}
}
