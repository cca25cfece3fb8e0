/*
 * Copies LoadBase's loading and masking flags into inspector-visible fields every frame, as one
 * component attached lazily to the BackGroundFrame instance's object.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadBaseMonitor : MonoBehaviour 
{

	public string log;

	[SerializeField]
	public List<string> loading_monitor = new List<string>();
	private static LoadBaseMonitor instance; 
	
	public bool isloading;
	public bool masking;
    
	void OnDestroy(){
		instance = null;
	}
	
	/// <summary>
	/// Returns null while no BackGroundFrame instance exists; after OnDestroy clears the reference,
	/// the next call adds a fresh component.
	/// </summary>
	public static LoadBaseMonitor getInstance(){

		if (instance == null && LocationEntityBase<BackGroundFrame>.getInstance () != null && LocationEntityBase<BackGroundFrame>.getInstance ().gameObject != null) {
			instance = LocationEntityBase<BackGroundFrame>.getInstance ().gameObject.AddComponent<LoadBaseMonitor>();
		}

		return instance;
	}
	
	void Update ()
	{
		isloading = LoadBase.isLoading ();
		masking = LoadBase.isMasking ();
	}
	
}
