/*
 * Runs one data request per component: ILoadStreamUser.Load<Tdata,TStrmAs> stores a closure that
 * creates a TStrmAs, wires it with setDelegete and setFromInfo, and starts its Get<Tdata>
 * coroutine with a WWWFactory built from this component. Get waits for Caching.ready, then either
 * reads a TextAsset from an asset bundle or waits on the WWWFactory connection. It hands results
 * back through the requester's setParams and OnLoad, or through its OnError, then calls
 * setLoaded(true). Readiness is the shared state: the base isLoaded turns true on a stored error
 * as well as on data. ILoadJsonUser holds isLoaded false while a recovery action or its error
 * dialog is pending, and the dialog's retry calls Reload to rerun the stored closure.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Space_VALNOTRA;
using EnAssetBundle;

/// <summary>
/// 型情報：WWW利用のルール
/// </summary>
public abstract class ILoadStreamUser : MonoBehaviour
{

	/// <summary>
	/// startAccess sets this flag before the coroutine begins, and resetLoad leaves it set, so
	/// LoadStreamAccessManager calls Load only once per component and a Reload is not started again
	/// by the manager.
	/// </summary>
	public bool _isStarted = false;
	public bool _isLoaded = false;
	public float progress = 0;
	public float starttime = 0;
	/// <summary>
	/// In seconds of Time.realtimeSinceStartup: loadtime runs from just before Connect starts to
	/// the end of the download wait, and parsetime covers the parser call plus the finalize step.
	/// </summary>
	public float loadtime = 0;
	public float parsetime = 0;
	/// <summary>
	/// Any non-null value makes the base isLoaded true; OnError stores the message here and
	/// resetLoad clears it.
	/// </summary>
	public object error = null;
	public string path = null;
	
	public ABundleHundler assetbundle = null;
	/// <summary>
	/// Counts Reload calls for isAccessCache; nothing in this class resets it.
	/// </summary>
	private int AccessCacheUseCount = 0;
	
	/// <summary>
	/// Holds the whole start sequence from the last Load call so Reload can repeat it with the same
	/// types and path; it is null until Load runs, so calling Reload before Load throws.
	/// </summary>
	private Action accessCache;
    /// <summary>
    /// Set by startAccess to clear the LoadBase loading mark keyed by the data type; OnDestroy
    /// invokes it.
    /// </summary>
    private Action toDestroy;

	public abstract LoaderSetting.pathType getStreamType();
	public abstract void Load();

	/// <summary>
	/// Its toLogin, toRetry and toTitle entries decide isUnRecovering and whether ILoadJsonUser
	/// shows its error dialog; resetLoad empties it.
	/// </summary>
	public List<LoadRecoverActions.ActionType> RecoverActions = new List<LoadRecoverActions.ActionType>();
	public LoginCheckparams response_container = new LoginCheckparams();

	// SerializeFieldはWWWForm対応。子クラスで公開して値渡しする。
	// serializableのコレクション渡しを行いたいので、list 型にしてます
	[SerializeField]	public List<WwwPostParam> wwwForm = new List<WwwPostParam>();

	//初期化・取得に必要なものはここで。

	public virtual bool isFastLoad()
	{
		return false;
	}
		
	public virtual void setParams<T>(T val) where T:class
	{
	}


	public void setStarted()
	{
		this._isStarted = true;
	}

	/// <summary>
	/// Load の処理中　load遅延監視中は エラーが無い＆!isLoaded
	/// </summary>
	public virtual void setLoaded(bool loaded)
	{
		this._isLoaded = loaded;
	}

	
	public bool isUnRecovering()
	{
		// A request counts as still recovering only when result_code is positive and toLogin or
		// toRetry is pending; a result_code of 0 or below returns true whatever the actions are.
		if (0 < this.response_container.result_code) {
			if (this.RecoverActions.Contains (LoadRecoverActions.ActionType.toLogin) 
				|| this.RecoverActions.Contains (LoadRecoverActions.ActionType.toRetry) ) {
				return false;
			}
		}
		return true;
	}

	//送信するデータ（GET変数等）をここで用意する。


	public virtual Dictionary<string,object> getPostMessage()
	{
		Dictionary<string,object> p = new Dictionary<string,object> ();
		p.Add("dummy", 0);
		return p;
	}

	
	//通信でエラーが発生した場合のコールバック。
	public virtual void OnError (object message)
	{
		Debug.LogWarning ("www.error : {0}", message);

		error = message;
	}
	
	

	//通信が返ってきたときのコールバック。
	public virtual void OnLoad()
	{
		// Get's callback calls this after setParams has stored the parsed data, and Get's finalize
		// step sets the loaded flag again afterwards.
		this.setLoaded (true);
	}


	public virtual void OnDataStatus(int status)
	{

	}

	public virtual bool isLoadable()
	{
		return true;
	}

	protected virtual bool isLoadingDialogView()
	{
		return true;
	}

	public bool isStarted()
	{
		return _isStarted;
	}

	private void resetLoad() {
		// StopAllCoroutines ends only coroutines started on this component, such as a running Get;
		// the loader and Connect coroutines run on the BackGroundFrame instance and keep going.
		StopAllCoroutines();

		this._isLoaded = false;
		this.error = null;
		RecoverActions.Clear ();
	}

	public virtual bool isLoaded()
	{
		return _isLoaded || error != null;
	}

	protected void Load<Tdata, TStrmAs>(string path)
		where Tdata : class
		where TStrmAs:ILoadStreamingAssets, new()
	{
		
		this.resetLoad();

		accessCache = () => {
			// Each run opens the loading dialog and builds a new stream object in startAccess, so
			// a retry does not reuse the previous TStrmAs.
			this.setLoadingDialog();
			this.startAccess<Tdata, TStrmAs>(path);
			Debug.Log("load  ...{0}, {1}\n {2}", typeof(Tdata), typeof(TStrmAs), path);
		};

		accessCache();
	}

	public bool isAccessCache {
		get {
			// For example, with a limit of 3 this stays true after two Reload calls and turns
			// false after the third.
			return this.AccessCacheUseCount < LoaderSetting.ACCESS_CACHE_USE_MAX;
		}
	}

	public void Reload() {
		// The counter rises before the reset and rerun, so every Reload call is counted.
		this.AccessCacheUseCount++;
		resetLoad();
		accessCache();
	}

	private void startAccess<Tdata, TStrmAs>(string path_)
		where Tdata : class
		where TStrmAs:ILoadStreamingAssets, new()
	{
		try {
			// The closure captures Tdata, so OnDestroy can clear the same LoadBase mark that
			// setDelegete sets for typeof(Tdata) if the component is destroyed mid-load.
			this.toDestroy = () => {
				LoadBase.isLoading(false, typeof(Tdata));
			};

			this.path = path_;
			this.setStarted();
			TStrmAs Strmas = new TStrmAs ();
			// setDelegete and setFromInfo return the same stream object, so the chain configures
			// it before Get builds the coroutine that runs on this component.
			StartCoroutine (
				Strmas
				.setDelegete(typeof (Tdata))
				.setFromInfo(new ILoadStreamInfo(){From = this, Dataformat = typeof (Tdata)})
				.Get<Tdata> (new WWWFactory (this))
			);
		} catch (Exception e) {
			Debug.Log ("Exception! **************************\n{0}", e);
		}
	}

	public virtual void setLoadingDialog()
	{
	}

	public virtual void Awake()
	{
	}


	public virtual void OnDestroy() {
		// Unity's bool conversion treats destroyed objects as false, so the cleanup runs only
		// while the BackGroundFrame instance, LoaderSetting and their game objects still exist.
		if (
			this.toDestroy != null
			&& LocationEntityBase<BackGroundFrame>.getInstance () 
			&& LocationEntityBase<BackGroundFrame>.getInstance ().gameObject
			&& LoaderSetting.instance
			&& LoaderSetting.instance.gameObject
		)
		{
			this.toDestroy ();
		}
	}
}


/// <summary>
/// ロード： MonoBehavior継承クラスと共通処理
/// </summary>
public abstract class ILoadJsonUser : ILoadStreamUser
{
	/// <summary>
	/// ログイン・リトライで復帰中と、エラーのダイアログで選ぶまでは読み込み終了にしない
	/// </summary>
	public override bool isLoaded()
	{
		// A finished load still reads as unfinished while a login or retry recovery is pending on
		// a positive result_code, or while the error dialog waits for a choice.
		return base.isLoaded() && isUnRecovering() && !isErrorDialog;
	}

	/// <summary>
	/// Set when the error dialog opens and cleared by either of its buttons.
	/// </summary>
	bool isErrorDialog = false;

	/// <summary>
	/// 通信・応答の失敗 (toError を含む)。エラー画面 "ILoadJsonUserNlib.getMessage" ({0} result_code, {1} API 名かファイル名):
	/// リトライで同じ要求を送り直し、タイトルへで LLState_BootFrame
	/// </summary>
	public override void OnError(object message)
	{
		base.OnError(message);
		// When a recovery action is pending, no dialog opens and only the stored error from the
		// base method remains.
		if (!isErrorDialogView()) {
			return;
		}
		isErrorDialog = true;
		// The message is split on commas and indexed 0 to 3, so it needs at least four parts: two
		// passed as the dialog text, then the yes and no button labels.
		string[] strtsmessage = getMessage();
		DialogController.setActive(new string[]{ strtsmessage[0], strtsmessage[1] }, new Dictionary<DialogController.selector, DialogController.Customize>{
			{ DialogController.selector.yes, new DialogController.Customize(){ text = strtsmessage[2], action = ()=>{
				isErrorDialog = false;
				DialogController.setActive(false, false);
				// Reload clears error and restarts the request, so isLoaded stays false until the
				// new result arrives.
				Reload();
			} } },
			{ DialogController.selector.no, new DialogController.Customize(){ text = strtsmessage[3], action = ()=>{
				isErrorDialog = false;
				DialogController.setActive(false, false);
				// Choosing no leaves the error stored, so once the flag is cleared this component
				// reports loaded while the next state moves to LLState_BootFrame.
				BackGroundFrame.next_state = new LLState_BootFrame();
			} } }
		});
	}

	/// <summary>
	/// エラー画面に出す API 名・ファイル名
	/// </summary>
	protected abstract string getLoadName();

	string[] getMessage()
	{
		return Messages.get(LocationEntityBase<BackGroundFrame>.getInstance().transform, "ILoadJsonUserNlib.getMessage", response_container.result_code, getLoadName()).Split(',');
	}

	/// <summary>
	/// エラー画面を出すか。テーブルの復帰処理 (toLogin / toTitle / toRetry) 中と、呼び出し元が自分で答えるもの (override) は出さない
	/// </summary>
	protected virtual bool isErrorDialogView()
	{
		return !RecoverActions.Contains(LoadRecoverActions.ActionType.toLogin)
			&& !RecoverActions.Contains(LoadRecoverActions.ActionType.toTitle)
			&& !RecoverActions.Contains(LoadRecoverActions.ActionType.toRetry);
	}
}

public abstract class ILoadStreamUserCollection<T>
{
	public GameObject gameObject;
	public bool isFinished()
	{

		// Returns true when gameObject is null, because each check is then skipped, or when List
		// is empty; otherwise every listed component must report isLoaded.
		foreach(Type type in this.List()) {
			if(this.gameObject != null
				&& !(this.gameObject.GetComponent(type) as ILoadStreamUser).isLoaded()
			) {
				return false;
			}
		}
		return true;
	}

	public abstract Type[] List();
}

public class ILoadStreamInfo {
	public ILoadStreamUser From;
	public Type Dataformat;
	public NlibErrorInfo errorInfo;
}


/// <summary>
/// ILoadStreamingAssets: UnityEngine.WWW通信を処理する
/// </summary>
public abstract class ILoadStreamingAssets
{
	public ILoadStreamInfo info;
	public WWWFactory wwwFactoryCache;
	public WWW wwwResult;

	// ASの場合のみ呼ばれるcallback  
	public Action delegete_loading = () => {
	};
	/// <summary>
	/// Both delegates start as empty lambdas so Get can invoke them without null checks;
	/// setDelegete appends the LoadBase calls.
	/// </summary>
	public Action delegete_finish = () => {
	};

	protected abstract void ExecuteAction<T>(Action<T> callback, WWW www)
		 where T : class;

	protected abstract void ExecuteAction<T>(Action<T> callback, string str)
		 where T : class;

	public static bool develop {
		get {
			return LoaderSetting.instance.Debug_LoadStreaming;
		}
	}

	// HiddenLoading リストに登録されていると通信中のさくさく表示が出ない。
	public static List<Type> HiddenLoadingList = new List<Type>();

	private UILabel progress_view_object {
		get {
			return LocationEntityBase<BackGroundFrame>.getInstance ().progress_view_object;
		}
	}

	private bool isHiddenLoading(object datatype) {
		// The argument is looked up as a Type; any other object is looked up as null.
		if(HiddenLoadingList.Contains(datatype as Type))
		{
			return true;
		}
		return false;
	}

	public virtual void setProgress(float v) {
		if(this.progress_view_object != null)
		{
			// The fraction becomes a truncated percentage before formatting, for example 0.456
			// gives 45.
			this.progress_view_object.text = string.Format(LoaderSetting.download_progress_format, (int)(v * 100) );
		}
	}

	public virtual void clearProgress() {
		if(this.progress_view_object != null)
		{
			this.progress_view_object.text = null;
		}
	}

	public virtual ILoadStreamingAssets setDelegete(object datatype)
	{
		// Hidden types get neither the start nor the finish loading mark.
		if(this.isHiddenLoading(datatype)) 
		{
			return this;
		}

		this.delegete_loading += () => {
			LoadBase.isLoading(true, datatype);
		};
		this.delegete_finish += () => {
			LoadBase.isLoading(false, datatype);
		};

		return this;
	}

	public virtual ILoadStreamingAssets setFromInfo(ILoadStreamInfo _info)
	{
		this.info = _info;
		return this;
	}
	
	/// <summary>
	/// 取込み形式によって処理を変える
	/// </summary>
	public IEnumerator Get<T> (WWWFactory wwwfactory)
		where T :class
	{
		Action<string> _onerror = (string message) => {
			this.info.From.OnError (message);
		};

		// setParams runs before OnLoad, so the data is stored by the time OnLoad runs.
		Action<T> _callback = (T response) => {
			
			this.info.From.setParams<T>(response);
			this.info.From.OnLoad ();
		};
		Action<float> _progress = (float p) => {
			this.info.From.progress = p;
		};

		// Each of the three result paths below ends here: the requester is marked loaded even
		// after an error, the LoadBase mark and progress label are cleared, and the response is
		// disposed if one exists.
		Action _finalize = () => {
			this.info.From.setLoaded(true);
			this.delegete_finish();
			
			this.clearProgress(); 
			
			if(wwwfactory.wwwResponse != null){ wwwfactory.wwwResponse.Dispose(); }
		};

		// キャッシング処理を待ち合わせする
		TryLoop CachingReady = new TryLoop().setMethod(() => UnityEngine.Caching.ready == false);
		// TryLoop.Next is polled once per frame; the wait ends when Caching is ready or Next
		// returns false.
		while (CachingReady.Next ()) {
			yield return true;
		}


		// In a release build, asset-bundle text types skip WWW entirely; this path never calls
		// delegete_loading or updates progress.
		if(LoaderSetting.InAssetBundle.Contains(wwwfactory.streamtype) && LoaderSetting_Method.IS_RELEASE_BUNDLE) {
			// アセットバンドルから読み込み
			FactoryAssetFromAssetBundle<TextAsset> loader = new FactoryAssetFromAssetBundle<TextAsset> ();
			LocationEntityBase<BackGroundFrame>.getInstance().StartCoroutine (
				loader.loadAsync (
					wwwfactory.assetbundlename,
					wwwfactory.filename,
					true
				)
			);

			// 読み込み完了を待ち受ける
			TryLoop loop1 = new TryLoop ().setMethod(() => loader.isLoaded == false);
			while (loop1.Next()) {
				yield return true;
			}

			// A failed bundle load gives null text, which still goes to ExecuteAction; any
			// exception there is routed to OnError before finishing.
			string send = (loader.LoadAsyncResult != null ) ? loader.LoadAsyncResult.text : null;
			if (wwwfactory.streamtype == LoaderSetting.pathType.Json) {
				send = LoaderSetting_Method.GetWWWText(send);
			}

			// ここはもしも取得したデータがバイナリだったら落ちるよ
			try {
				ExecuteAction<T> (_callback, send);
			} catch (Exception e) {
				_onerror(e.ToString ());
			}
			_finalize();
			yield break;
		}

		// 進捗表示つきでストリーミングAssetから読み込み
		float starttime = Time.realtimeSinceStartup;

		// Connect runs on the BackGroundFrame instance, so resetLoad on the requester does not
		// stop it; the loop below waits until it yields a WWW response or an asset-bundle cache
		// request.
		LocationEntityBase<BackGroundFrame>.getInstance().StartCoroutine (wwwfactory.Connect ());
		// キャッシング処理を待ち合わせする
		TryLoop cacheing = new TryLoop().setMethod(() => {
			return wwwfactory.wwwResponse == null && wwwfactory.assetBundleCacheRequest == null;
		});
		while (cacheing.Next()) {
			yield return true;
		}

		// A cached asset bundle goes straight to the callback; this cast requires the stream
		// object to be a LoadAssetBundle.
		if(wwwfactory.assetBundleCacheRequest != null && wwwfactory.assetBundleCacheRequest.assetBundle != null) {
			(this as LoadAssetBundle).ExtensionCoroutineAction(wwwfactory.assetBundleCacheRequest.assetBundle as T, _callback);
			_finalize();
			yield break;
		}

		// Neither result arrived within the loop limit, or the cached bundle could not be made; this
		// is reported as an error before finishing, so the requester does not go on with no data.
		if(wwwfactory.wwwResponse == null) {
			if(develop){
				Debug.LogError("wwwResponse is Null!  at {0}, \n CacheRequest.isDone: {1}, \n CacheRequest.assetbundle: {2}", 
					wwwfactory.filename, 
					wwwfactory.assetBundleCacheRequest != null? wwwfactory.assetBundleCacheRequest.isDone.ToString(): "empty", 
					wwwfactory.assetBundleCacheRequest != null? (wwwfactory.assetBundleCacheRequest.assetBundle != null).ToString(): "empty");
			}
			_onerror(string.Format("wwwResponse is Null! at {0}", wwwfactory.filename));
			_finalize();
			yield break;
		}

		this.wwwResult = wwwfactory.wwwResponse;
		this.wwwFactoryCache = wwwfactory;// for debug
		// delegete_loading runs only on this WWW path, just before the download wait.
		this.delegete_loading();

		// 通信完了を待ち受ける
		TryLoop loop = new TryLoop().setMethod(() => {
			_progress (this.wwwResult.progress);
			return this.wwwResult.error == null && this.wwwResult.isDone == false;
		});
		while (loop.Next()) {
			yield return true;
		}

		this.info.From.loadtime = Time.realtimeSinceStartup - starttime;
		// starttime is reset here, so parsetime measures parser plus finalize.
		starttime = Time.realtimeSinceStartup;

		//  Whileループ完了後の処理
		this.parser<T>(wwwfactory, _callback, _onerror);
		_finalize();

		this.info.From.parsetime = Time.realtimeSinceStartup - starttime;
		yield break;
	} 

	private void parser<T>(WWWFactory wwwfactory, Action<T> _callback, Action<string> _onerror)
		where T :class
	{

		string post = string.Empty;
		string responseHeaders = string.Empty; ;
		if(develop
			&& LoaderSetting_Method.isLoadStreamingDebugType(wwwfactory)
		) {
			Debug.Log("@access\n{0}\n isDone : {1}\n error:{2}", wwwResult.url, wwwResult.isDone, wwwResult.error);
		}
		if(develop
			&& LoaderSetting_Method.isLoadStreamingDebugType(wwwfactory)
			&& wwwResult.url.StartsWith("http")
			&& wwwResult.assetBundle == null
		) {
			post = string.Join(",\n" , wwwfactory.form_collection.Select ((c) => string.Format(" {0}={1}",c.Key, c.Value) ).ToArray ());
			Debug.Log("@post\n{0}", post);
			Debug.Log("@responseHeaders\n{0}", responseHeaders);

		}
		// A transport error takes precedence, so a completed response that carries an error is not
		// parsed.
		if (wwwResult.error != null) {
			_onerror(string.Format("{0} ... {1}\n{2}", responseHeaders, wwwResult.error, wwwResult.url));
		} else if (wwwResult.isDone) {
			try {
				if(develop
					&& LoaderSetting_Method.isLoadStreamingDebugType(wwwfactory)
					&& wwwResult.assetBundle == null
					&& !string.IsNullOrEmpty(wwwResult.text)
				) {
					int Maxline = 9999;
					int cutback = wwwResult.text.Length;
					int cutline = 0;
					// Example: a 25000-character body gives _split 3 and prints chunks of 9999
					// characters, the last one the remaining 5002; without the large-string flag only
					// the first chunk is printed.
					int _split = (wwwResult.text.Length + Maxline - 1) / Maxline;
					if(wwwResult.text.Length > Maxline) {
						cutback = Maxline;
					} 
					while(true) {
						// Both arguments use the old cutline before the post-increment; for a
						// 25000-character body the third pass starts at 19998 with length
						// Math.Min(9999, 5002), which is 5002.
						Debug.Log("@responseBody\n{0}", wwwResult.text.Substring(cutline * cutback, Math.Min(cutback, wwwResult.text.Length - cutline++ * cutback)));

						if(_split > cutline && LoaderSetting.instance.Debug_LoadStreaming_LargeString) {
						} else {
							if(_split > cutline) {
								Debug.Log("Log string to Large! at {0}", typeof(T));
							}
							break;
						}
					}
				}

				ExecuteAction<T> (_callback, wwwResult);
			} catch (Exception e) {

				// Form fields and response headers are gathered only here, for the error text
				// passed to OnError.
				if(wwwfactory.form_collection.Count > 0) {
					post = string.Join("\n, " , wwwfactory.form_collection.Select ((c) => string.Format(" {0}={1}",c.Key, c.Value) ).ToArray ());
				}
				if(wwwResult.responseHeaders.Count > 0) {
					responseHeaders = string.Join("\n, " , wwwResult.responseHeaders.Select ((c) => string.Format(" {0}={1}",c.Key, c.Value) ).ToArray ());
				}

				Debug.LogWarning("Exception \n{0}", e);
				Debug.LogWarning("error! ...from ExecuteAction this: {0}\ncallback: {1}\ntypeof: {2}", this, _callback, typeof(T));
				_onerror (string.Format(" ... {0}\n post : \n{1}\n response : \n{2}", e, post, responseHeaders) );
			}
		} else {
			_onerror ("TryLoop Maximum!");
		}
	}

	/// <summary>
	/// 取込み形式によって処理を変える
	/// </summary>
	public static IEnumerator Get (WWW www, Action<WWW> callback, Action<WWW> error)
	{
		TryLoop loop = new TryLoop().setMethod(() => {
			return www.error == null && www.isDone == false;
		});
		while (loop.Next()) {
			// Unlike the instance Get, this waits load_streaming_sleeptime seconds between polls
			// instead of one frame.
			yield return new WaitForSeconds(LoaderSetting.load_streaming_sleeptime);
		}
		
		if (www.error != null) {
			Debug.LogWarning(string.Format("{0} ... {1}\n{2}", null, www.error, www.url));

			error(www);
		} else if (www.isDone) {
			try {
				callback (www);
			} catch (Exception e) {
				Debug.LogWarning("error! ...from execute {0}", e);
				error(www);
			}
		} else {
			Debug.LogWarning("TryLoop Maximum!");
			error(www);
		}
		// www is disposed after the callback or error handler returns, so neither should keep it
		// for later use.
		www.Dispose ();
	}
}
