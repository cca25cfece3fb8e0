using UnityEngine;
using System.Collections.Generic;
using System.Linq;

///------------------------------------------
/// [description]
/// Merge JSONData with transaction data. 
/// 
/// 1. Load jsons( QUESTCATEG, QUESTCATEGTRN )
/// 
/// 2. Use the index of QUESTCATEGTRN to set the active flag of QUESTCATEGLIST from isEnabled, 
/// and drop the inactive entries from QUESTCATEGLIST with the help of the LINQ method.
/// 
///------------------------------------------

[System.Serializable]
public class QuestCategTrn : QuestInfo {

	/// Varibles
	public bool isEnabled { get; set; }
	public string name { get; set; }
	public string option { get; set; }
	
	/// <summary>
	/// Returns a new dictionary holding only active categories, but the active flag is written onto
	/// the shared list objects, so it persists after the call.
	/// </summary>
	public static Dictionary<string, QuestCategList> mergeMaster( ) {
		
		// If either lookup returns null, the merge is skipped, and the filter below dereferences
		// QUESTCATEGLIST anyway, so a null list throws rather than returning empty.
		Dictionary<string, QuestCategList> QUESTCATEGLIST  	= ISettingGetter< LitJson.JsonData, QuestCategList >.GetAll();
		// Trn entries are matched to list entries by index, not by dictionary key, so the two
		// sources may key their entries differently.
		Dictionary<string, QuestCategTrn>  QUESTCATEGTRN  	= ISettingGetter< JsonData_QuestCategTrn, QuestCategTrn   >.GetAll();
		
		/// Merge master data
		if( QUESTCATEGLIST != null && QUESTCATEGTRN != null ) 
		{
			// 1. QuestCategtrn 
			foreach( KeyValuePair<string, QuestCategTrn> t in QUESTCATEGTRN ) 
			{
				// Search for an element in a sequence that satisfies a condition
				KeyValuePair<string, QuestCategList> first = QUESTCATEGLIST.Where(c=>t.Value.index == c.Value.index).FirstOrDefault();
				
				// 2. QuestCategList 
				if( first.Value != null ) first.Value.active = t.Value.isEnabled;
			}
		}

		/// Filter chain, keep only the elements whose value is 'active'.
		/// Then, parse the data of QuestCategList to Dictionary and return it.
		return QUESTCATEGLIST
			.Where (c=>c.Value.active)
			.ToDictionary (c=>c.Key,c=>c.Value);

	}
	
	/// <summary>
	/// Only starts the load of both sources; mergeMaster gives a meaningful result only after
	/// callback has fired.
	/// </summary>
	public static void LoadToQuestListMerge( GameObject hundle, System.Action callback ) {
		
		/// <summary>
		/// Loads to master and transaction.
		/// </summary>
		/// <param name="hundle">Hundle.</param>
		/// <param name="callback">Callback.</param>
		QuestDataUtility.LoadToMasterAndTransaction<LoadJsons_QuestCategList, LoadJsons_QuestCategTrn >( 
		                                                                                               hundle, 
		                                                                                               null, 
		                                                                                               callback );
  }
}
