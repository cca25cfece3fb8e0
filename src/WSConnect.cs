/*
 * Wraps a WebSocket client that the caller drives by calling update each frame. Each update runs
 * the registered retry units, drains the client's message and error queues into onMessage and
 * onError, then compares the client's isConnected flag with mConnectState to raise onConnect or
 * onDisconnect. The client is created on connect, and every transition into Disconnect raised
 * during update passes through disconnectCallback, which drops it. Fatal errors force the
 * disconnected state, and response timeouts for USER events go to onResponseTimeout. Message
 * bodies are turned to and from JSON by the static helpers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// WSNLibWrapper を内部で使用する WebSocket通信ラッパークラス
/// </summary>
public class WSConnect {

    // 接続状態
    public enum ConnectState {
        Disconnect,         // 切断中
        Connect,            // 接続中
        WaitRespDisconnect, // 切断応答待ち
        WaitRespConnect,    // 接続応答待ち
    }

    // delegate型定義
    public delegate void errorEventHandler(WSNLibClientError error);
    /// <summary>
    /// Receives the event id and the raw body string, which handlers decode with parseMessage.
    /// </summary>
    public delegate void messageEventHandler(string eventId, string message);
    public delegate void connectEventHandler(string myVsid);
    public delegate void disconnectEventHandler(string myVsid);
    public delegate void responseEventHandler(WSNLibResponse responseData);

    // Event登録用delegate型
    public event errorEventHandler onError;
    /// <summary>
    /// All events are raised synchronously from update, or from disconnect paths inside it.
    /// </summary>
    public event messageEventHandler onMessage;
    public event connectEventHandler onConnect;
    public event disconnectEventHandler onDisconnect;
    /// <summary>
    /// Raised only for timed-out responses whose event type is USER.
    /// </summary>
    public event responseEventHandler onResponseTimeout;

    // 通信インスタンス
    private WSNLibConnectURL mConnectInfo = null;
    /// <summary>
    /// Created in connect and set to null in disconnectCallback. Every member checks it for null,
    /// so calls made without a client do nothing.
    /// </summary>
    private WSNLibWrapper<WebSocketSharpDriver, WSNLibMessageParserJson> mWSClient = null;

    // リトライ管理
    private List<WSRetryUnit> retryList;

    // ログ書き込み
    private bool mIsLogWrite = true;

    /// <summary>
    /// Tracks the requested or observed state. Connect and Disconnect are set only when update
    /// observes them.
    /// </summary>
    public ConnectState mConnectState { get; set; }
    /// <summary>
    /// Empty when there is no client. So a disconnect detected after the client is gone reports an
    /// empty vsid.
    /// </summary>
    public string mMyVsid           { get { return mWSClient != null ? mWSClient.vsid : string.Empty; } }
    /// <summary>
    /// Reads false and ignores writes while no client exists.
    /// </summary>
    public bool mClientPause        { get { return mWSClient != null ? mWSClient.isPause : false; }
                                            set { if(mWSClient != null){ mWSClient.isPause = value; }}}

    public WSConnect(){
        init();
    }

    ~WSConnect(){
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void init()
    {
        wsLog("WSConnect init");

        mWSClient = null;
        mConnectInfo = null;
        mConnectState = ConnectState.Disconnect;
        // Replaces the retry list, discarding any registered units.
        retryList = new List<WSRetryUnit>();
    }

    /// <summary>
    /// サーバーに接続する
    /// </summary>
    /// <param name="host">サーバーホスト.</param>
    /// <param name="port">サーバーポート.</param>
    /// <param name="pass">ルームスタート時パスワード.</param>
    public void connect(string host, int port, string serverVersion, string pass){
        // The connection info is rebuilt on every call. An existing client is reused and only a
        // new one is created when none exists.
        mConnectInfo = new WSNLibConnectURL(host, port, serverVersion, pass, false);

        if (mWSClient == null){
            mWSClient = new WSNLibWrapper<WebSocketSharpDriver, WSNLibMessageParserJson>();
            // A certificate fingerprint is registered only when a new client is created and the
            // info reports SSL.
            if ((mConnectInfo != null) && (mConnectInfo.isUseSSL)){
                mWSClient.addCertFingerprint("c6f87804fd455fcc98d8b4c446e7e680d3967260");
            }
        }

        mWSClient.connect(mConnectInfo);
        // The connection is only requested here. onConnect fires later from update, when
        // connectStateUpdate sees isConnected.
        mConnectState = ConnectState.WaitRespConnect;
    }

    /// <summary>
    /// サーバーから切断する
    /// </summary>
    public void disconnect(){
        wsLog("[WSConnect] disconnect");
        // 接続中ならば、切断
        if(mWSClient != null){
            if (mWSClient.isConnected){
                mWSClient.close();
            }
        }

        // 切断状態に遷移
        if((mConnectState != ConnectState.WaitRespDisconnect)
            && (mConnectState != ConnectState.Disconnect)){
            // Only Connect and WaitRespConnect move to WaitRespDisconnect. The next update sees
            // the socket down, moves to Disconnect and raises onDisconnect.
            mConnectState = ConnectState.WaitRespDisconnect;
        }

        // リトライリストをクリア
        retryList.Clear();
    }

    /// <summary>
    /// サーバーにメッセージを送信する
    /// </summary>
    /// <param name="eventId">命令名.</param>
    /// <param name="message">送信するメッセージ.</param>
    public void sendMessage(string eventId, string message){
        // Sends are dropped without notice when there is no client. The wrapper takes the message
        // before the event id.
        if(mWSClient != null){
            mWSClient.sendMessage(message, eventId);
        }
    }

    public void sendMessage<TData>(string eventId, TData data)
    {
        sendMessage(eventId, encodeMessage<TData>(data));
    }

    /// <summary>
    /// サーバーにメッセージを送信し、応答のタイムアウト待ちをする
    /// </summary>
    /// <param name="eventId">命令名.</param>
    /// <param name="message">送信するメッセージ.</param>
    /// <param name="rcvId">レスポンスの命令名(callback値).</param>
    /// <param name="timeout">命令応答のタイムアウト値.</param>
    public void sendMessageResponse(string eventId, string message, string rcvId, uint timeout)
    {
        // Registers the timeout under the expected reply id, with eventId recorded as the sending
        // event.
        sendMessage(eventId, message);
        addResponseTimeoutCheck(rcvId, eventId, timeout);
    }

    public void sendMessageResponse<TData>(string eventId, TData data, string rcvId, uint timeout)
    {
        sendMessageResponse(eventId, encodeMessage<TData>(data), rcvId, timeout);
    }

    /// <summary>
    /// リトライ、受信メッセージ、エラー、通信状態を処理する
    /// </summary>
    public virtual void update(){

        // リトライ
        retryUpdate();

        // メッセージを受信
        receiveMessage();

        // エラーを受信
        receiveError();

        // 通信状態をチェック
        connectStateUpdate();
    }

    /// <summary>
    /// 通信状態をチェックする
    /// </summary>
    public void connectStateUpdate(){
        // Callbacks are edge-triggered: they fire only when the observed connection disagrees with
        // the stored state, so repeated updates in a steady state stay silent.
        if(mWSClient != null){
            if (mWSClient.isConnected){
                // 接続を検知
                if((mConnectState == ConnectState.Disconnect) || (mConnectState == ConnectState.WaitRespConnect)){
                    mConnectState = ConnectState.Connect;
                    connectCallback(mMyVsid);
                }
            }else{
                // 切断を検知
                if((mConnectState == ConnectState.Connect) || (mConnectState == ConnectState.WaitRespDisconnect)){
                    mConnectState = ConnectState.Disconnect;
                    disconnectCallback(mMyVsid);
                }
            }
        }else{
            // クライアントが破棄済みで切断状態でなければ、切断とみなす
            if(mConnectState != ConnectState.Disconnect){
                // A missing client with any state other than Disconnect is treated as
                // disconnected.
                mConnectState = ConnectState.Disconnect;
                disconnectCallback(mMyVsid);
            }
        }
    }

    // Errorを受信
    private void receiveError()
    {
        if(mWSClient != null){
            // The queues are non-generic, so each element is cast in the foreach.
            Queue errQue = mWSClient.flushErrorQueue();
            foreach(WSNLibClientError err in errQue){
                errorCallback(err);
            }
        }
    }

    // Messageを受信
    private void receiveMessage()
    {
        if(mWSClient != null){
            // All queued messages are dispatched in arrival order within one update.
            Queue msgQue = mWSClient.flushMessageQueue();
            foreach(WSNLibMessage msg in msgQue){
                messageCallback(msg);
            }
        }
    }

    // Error発生時のコールバック
    private void errorCallback(WSNLibClientError error)
    {
        // エラー処理のコールバック呼出
        if (error != null){
            wsLog("[ERROR] " + error.message);

            // 致命的なエラー発生時のクライアント側処理
            if (error.isError){
                // 切断検知
                if(mConnectState != ConnectState.Disconnect){
                    mConnectState = ConnectState.Disconnect;
                    disconnectCallback(mMyVsid);
                }

                // クライアントリセット
                if(mWSClient != null){
                    mWSClient.reset();
                }
            }

            // Codes not listed skip the switch but still reach onError below.
            switch (error.errorCode){
                case WSNLibClientError.ErrorCode.SYS_ERR_DRIVER_ERROR:
                    errDriver(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_CONNECT_FAILED:
                    errConnect(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_KEY_EXCHANGE_FAILED:
                    errKeyChange(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_RESPONSE_TIMEOUT:
                    errRespTimeout(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_RECIEVE_PACKET_LOST:
                    errPacketLost(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_RESEND_FAILED:
                    errResend(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_RESPONSE_NOT_WAIT:
                    errRespWait(error);
                    break;
                case WSNLibClientError.ErrorCode.SYS_ERR_DISCONNECT_NOTIFY:
                    errDisconnect(error);
                    break;
            }

            if (onError != null){
                onError(error);
            }
        }
    }
    private void errDriver(WSNLibClientError error)
    {
    }

    private void errConnect(WSNLibClientError error)
    {
    }

    private void errKeyChange(WSNLibClientError error)
    {
    }

    private void errRespTimeout(WSNLibClientError error)
    {
        // レスポンスのタイムアウト処理を呼出
        if (error != null){
            // For response timeouts, errorInfo holds the WSNLibResponse that timed out. Non-USER
            // timeouts are only logged.
            WSNLibResponse responseData = (WSNLibResponse)error.errorInfo;
            Debug.Log("[WSCONNECT] RespTimeOut : " + responseData.eventId);
            if(responseData.eventType == "USER"){
                if (onResponseTimeout != null){
                    onResponseTimeout(responseData);
                }
            }
        }
    }

    private void errPacketLost(WSNLibClientError error)
    {
    }

    private void errResend(WSNLibClientError error)
    {
    }

    private void errRespWait(WSNLibClientError error)
    {
    }

    private void errDisconnect(WSNLibClientError error)
    {
    }

    public void messageCallback(WSNLibMessage message){
        if (onMessage != null){
            onMessage(message.eventId, message.body);
        }
    }

    public void connectCallback(string vsid){
        if (onConnect != null){
            onConnect(vsid);
        }
    }

    public void disconnectCallback(string vsid){
        wsLog("[WSConnect] disconnectCallback");
        if (onDisconnect != null){
            onDisconnect(vsid);
        }
        // ここでnullを入れないと、ゾンビ化したWSConnectが残り続け、
        // ゾンビWSConnectの生でwebsocket clientを走り続けてしまう
        mWSClient = null;
    }

    public void addResponseTimeoutCheck(string receiveId, string sendId, uint timeout){
        if (mWSClient != null){
            mWSClient.addResponseCheck(receiveId, sendId, timeout);
        }
    }

    public void removeResponseTimeoutCheck(string eventId){
        if (mWSClient != null){
            // Clears the check under the USER event type, the same type errRespTimeout forwards.
            mWSClient.responseCheck("USER", eventId);
        }
    }

    /// <summary>
    /// リトライ管理にfunc登録
    /// </summary>
    public WSRetryUnit retryRegister(float retryInterval, int maxRetry, System.Func<bool> sendDelegate, System.Func<bool> finishDelegate)
    {
        // The unit is driven by update through retryUpdate and removed once it reports finished.
        WSRetryUnit retryUnit = new WSRetryUnit(retryInterval, maxRetry, sendDelegate, finishDelegate);
        retryList.Add(retryUnit);
        return retryUnit;
    }

    // リトライ監視処理
    private void retryUpdate()
    {
        if(retryList == null){
            return;
        }

        if(retryList.Count == 0){
            return;
        }

        // Finished units are collected first because removing from retryList inside its own
        // foreach would make the List enumerator throw InvalidOperationException.
        List<WSRetryUnit> removeTarget = new List<WSRetryUnit>();

        // リトライ状態をUpdate
        foreach(WSRetryUnit unit in retryList){
            unit.retryUpdate();
            if(unit.isFinished){
                removeTarget.Add(unit);
            }
        }

        // リトライ完了済みのものを削除
        if(removeTarget.Count > 0){
            foreach(WSRetryUnit removeUnit in removeTarget){
                retryList.Remove(removeUnit);
            }
        }
    }

    // messageのパース
    public static TData parseMessage<TData>(string message)
    {
        // A new parser is made per call, so these static helpers work without any connection.
        var wsMessageParser = new WSNLibMessageParserJson();
        return wsMessageParser.deserialize<TData>(message);
    }

    // messageのエンコード
    public static string encodeMessage<TData>(TData data)
    {
        var wsMessageParser = new WSNLibMessageParserJson();
        return wsMessageParser.serialize<TData>(data);
    }

    public void wsLog(string message)
    {
        if(mIsLogWrite){
            Debug.Log(message);
        }
    }

}
