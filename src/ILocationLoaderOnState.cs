/*
 * Contract for a screen state: Execute loads its location, Close tears it down, and the two
 * properties keep the loaded entity and its GameObject for activation checks.
 */
using UnityEngine;
using System;



public abstract class ILocationLoaderOnState {
	public abstract void Execute ();
	public abstract void ExecutePreAction ();
	public abstract void ExecutePostAction ();
	public abstract void Close ();
	public abstract void callActive ();
	public abstract void callNonActive ();
	public abstract bool isActive ();
	public abstract void OnBackButton ();
	public abstract ILocationLoaderOnState[] subStateArray ();
	public abstract void changeSubState (Type t);
	public ILocationEntity location_hundler{get; set;}
	public GameObject location_instance{get; set;}
	protected ILocationLoaderOnState(){}
}
