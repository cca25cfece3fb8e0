/*
 * Keeps the login session and tutorial progress of the player. Login parameters and tutorial state
 * go through a SaveGame created on first use, and each tutorial method reads the stored
 * TutorialLog or a new one, changes fields and stores it back. The session lives on an Account
 * component added to the BackGroundFrame object on demand, and Param joins the stored login
 * parameters with that session on every read.
 */
using UnityEngine;

public class Account : MonoBehaviour {
	/// <summary>
	/// login session.
	/// </summary>
	static Account _instance;


	/// <summary>
	/// Adds a new component to the BackGroundFrame object when none exists; gives null when that
	/// frame has no instance, so callers check for null.
	/// </summary>
	static Account instance{
		get{
			if(_instance==null || _instance.gameObject ==null){
				if (LocationEntityBase<BackGroundFrame>.getInstance () != null) {
					_instance = LocationEntityBase<BackGroundFrame>.getInstance().gameObject.AddComponent<Account>();
				}
			}
			return _instance;
		}
	}
	/// <summary>
	/// Lets a component added by the getter or placed in the scene become the instance; OnDestroy
	/// clears it so the getter adds a fresh one.
	/// </summary>
	void Awake(){
		_instance = this;
	}
	void OnDestroy(){
		_instance = null;
	}
	[SerializeField]LoginSessionParams session;
	[SerializeField]LoginCheckparams savedatalog;
	
	static SaveGame _saveInstance;
	/// <summary>
	/// Keyed by the BackGroundFrame instance's name and the account save setting, so a frame
	/// instance must exist on first use.
	/// </summary>
	static SaveGame saveInstance
	{
		get
		{
			if(_saveInstance == null)
			{
				_saveInstance = new SaveGame(LocationEntityBase<BackGroundFrame>.getInstance().name,LoaderSetting.instance.SAVEGAME_ACCOUNT);
			}
			return _saveInstance;
		}
	}
	
	public static void DeleteAll()
	{
		saveInstance.DeleteAll();
	}

	// チュートリアルフラグ
	public static bool IsTutorial
	{
		get { return !(getTutorial.isFinish); }
	}

	public static bool IsConvert
	{
		get { return getTutorial.isConvert; }
	}

	public static TutorialLog getTutorial
	{
		get{
			// With no saved record a fresh TutorialLog is used, so IsTutorial is true and
			// IsConvert false before anything is stored.
			return saveInstance.Read<TutorialLog>() ?? new TutorialLog();
		}
	}

	/// <summary>
	/// Gets the tutorial card.
	/// </summary>
	public static void GetTutorialCard()
	{
		TutorialLog tutorial = getTutorial;
		tutorial.isGetCard = true;
		saveInstance.Store(tutorial);
	}

	/// <summary>
	/// Converts the tutorial.
	/// </summary>
	public static void ConvertTutorial()
	{
		TutorialLog tutorial = getTutorial;
		tutorial.Step = (int)LobbyTutorialSystem.step.EVOLUTION;
		tutorial.isConvert = true;
		saveInstance.Store(tutorial);
	}

	public static void FinishTutorial()
	{
		TutorialLog tutorial = getTutorial;
		tutorial.isFinish = true;
		tutorial.isConvert = true;
		saveInstance.Store(tutorial);
	}

	public static void UpdateTutorial(int lastId)
	{
		TutorialLog tutorial = getTutorial;
		tutorial.lastId = lastId;
		saveInstance.Store(tutorial);
	}

	public static void AddTutorialStep()
	{
		TutorialLog tutorial = getTutorial;
		tutorial.Step ++;
		// The new step is stored, then logged and the log sent at once.
		Debug.Log ("Save TutorialStep : {0}" , tutorial.Step);
		saveInstance.Store(tutorial);
		AppLogger.Write (LoaderSetting.LoggerType.TUTORIAL, tutorial.Step);
		AppLogger.GetInstance().SendLog();
	}

	public static void ForceEndTutorial()
	{
		Debug.Log ("Debug : EndTutorial ---------------------");

		// クエスト進行管理
		TutorialLog tutorial = getTutorial;
		tutorial.isFinish = true;
		tutorial.Step = (int)LobbyTutorialSystem.step.EVOLUTION;
		saveInstance.Store(tutorial);

		// 協力クエストの進行登録
		SaveGame save = LocationDefault<BackGroundFrame>.getSaveInstance();
		QuestCoopTutorial.CoopTutorialLog coopsave = save.Read<QuestCoopTutorial.CoopTutorialLog>() ?? new QuestCoopTutorial.CoopTutorialLog();
		coopsave.isTutorialStep = 8;
		coopsave.isTutorialGuest = true;
		save.Store(coopsave);
	}

	public static void SetDecideCharID(int ID)
	{
		TutorialLog tutorial = getTutorial;
		tutorial.DecideCharID = ID;
		Debug.Log ("Save DecideCharID : {0}" , tutorial.DecideCharID);
		saveInstance.Store(tutorial);
	}
	
	//################## LOGIN SAVE

	public static LoginCheckparams Param{
		get{
			LoginCheckparams save = saveInstance.Read<LoginCheckparams>() ?? new LoginCheckparams();
			// A new object is built on each read, so changes to it are lost unless passed back to
			// UpdateSession, as clearSession does.
			return GetSession().JoinLoginCheckParams(save);
		}
	}
	/// <summary>
	/// Without an instance, returns a new empty session that is not kept.
	/// </summary>
	public static LoginSessionParams GetSession(){
		if( instance != null && instance.session != null ){
			return instance.session;
		}
		return new LoginSessionParams();
	}
	/// <summary>
	/// Does nothing when there is no Account instance.
	/// </summary>
	public static void UpdateSession(LoginCheckparams to){
		if( instance != null ){
			if( instance.session == null ){
				instance.session = new LoginSessionParams();
			}
			instance.session.Set(to);
		}
	}
	public static void SaveAccount(LoginCheckparams val)
	{
		Debug.Log ("<b><color=#00FF1E>SaveAccount</color></b>\n{0}",val.ToString ());
		saveInstance.Store<LoginCheckparams>(val);
	}
	public static void SaveAccount()
	{
		// Stores the pending createTmp, then clears it so it is stored only once.
		SaveAccount (createTmp);
		createTmp = null;
	}
	public static void Activate(LoginCheckparams to)
	{
		// Copies the stored user id, app id and password into the incoming parameters before
		// adopting them as the session; the login log entry is written even when to is null.
		var tmp = Param;
		if(to != null){
			to.gameuser_id = tmp.gameuser_id;
			to.app_id = tmp.app_id;
			to.password = tmp.password;
			UpdateSession (to);
		}
		AppLogger.Write (LoaderSetting.LoggerType.LOGIN, null);
	}
	
	static LoginCheckparams _createTmp;
	public static LoginCheckparams createTmp{set{_createTmp=value;}get{return _createTmp;}}
	public static bool isCreatedTmp{get{
			// A pending account counts only with a non-empty app_id.
			return createTmp != null && !string.IsNullOrEmpty (createTmp.app_id);
		}}
	public static bool isLogin{
		// Each check reads Param twice, so the parameters are built twice.
		get{return Param!=null && !string.IsNullOrEmpty(Param.session_key);}
	}
	public static bool isAccount{
		get{return Param!=null && !string.IsNullOrEmpty(Param.gameuser_id);}
	}
	/// <summary>
	/// Param is built anew on each read, so the cleared fields are handed back to the session.
	/// </summary>
	public static void clearSession(){
		var tmp = Param;
		if( tmp==null ){
			return;
		}
		tmp.session_key = null;
		tmp.session_id = null;
		tmp.session_id2 = null;
		UpdateSession (tmp);
	}
}
