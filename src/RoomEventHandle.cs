/*
 * Runs the two sides of a networked turn. RoomEventOperate counts down the local operation timer,
 * sends the drag direction, mouse state and remaining time at a fixed interval, and sends the
 * launch, or force-shoots when time runs out. RoomEventWaiting receives those messages and eases
 * the shared drag direction toward the latest received one. It also applies the launch, skill and
 * break-impact notifications and re-arms a timeout check between operate updates. Both work on
 * WSCoopBattle.Instance and BattleSystem.Instance, act only while mIsActive is set, and need mRoom
 * assigned before init because init reads room info.
 */
using UnityEngine;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// オペレート処理ルームイベントハンドル.
/// </summary>
public class RoomEventOperate : IRoomEvent {
    /// <summary>
    /// True while the local countdown runs. While it is false, update keeps refilling the timer to
    /// the room's full operationTime.
    /// </summary>
    public bool mIsStartOperate = false;
    /// <summary>
    /// Set once the launch is sent or input is forced to end. From then on the countdown, periodic
    /// sends and any further launch are skipped.
    /// </summary>
    public bool mIsLaunch = false;
    /// <summary>
    /// Accumulates frame time toward the next periodic send.
    /// </summary>
    private float mOperateSendCounter = 0;

    public Room mRoom { get; set; }
    public bool mIsActive { get; set; }

    ~RoomEventOperate(){
    }

    /// <summary>
    /// Starts the countdown through resetInput, which reads mRoom.mRoomInfo, so mRoom must already
    /// be set.
    /// </summary>
    public void init(){
        resetInput();
    }

    public void update (){
        if(!mIsActive){
            return;
        }

        WSCoopBattle wcb = WSCoopBattle.Instance;
        if (!mIsStartOperate){
            // Until the turn starts, the timer is held at the full operation time, so the
            // countdown always begins from that value.
            WSCoopBattle.Instance.mOperationTimer = mRoom.mRoomInfo.operationTime;
        }else{
            if (!mIsLaunch){
                wcb.mOperationTimer -= Time.deltaTime;
                // On timeout the character is shot along the way it currently faces: its forward
                // vector is taken from its rotation and the navigation lines are updated before
                // the forced shot.
                if (wcb.mOperationTimer < 0){
                    AppCharacter chr = BattleSystem.Instance.AlivePlList1[BattleSystem.Instance.mPlChr1Index];
                    chr.SetDir(chr.gameObject.transform.rotation * Vector3.forward);
                    BattleSystem.Instance.UpdateNaviLines(chr.GetDir(), true);
                    BattleSystem.Instance.CurrentChrForceShoot();
                    // Clamps the shared timer so that the remaining time in the next operate
                    // message is not negative.
                    wcb.mOperationTimer = 0;
                }

                mOperateSendCounter += Time.deltaTime;
                if (mOperateSendCounter >= mRoom.mRoomInfo.operationInterval){
                    // Subtracting the interval rather than zeroing keeps the leftover time. For
                    // example, an interval of 0.1 and a counter of 0.13 send once and leave 0.03
                    // toward the next send.
                    mOperateSendCounter -= mRoom.mRoomInfo.operationInterval;
                    sendOperateData();
                }
            }
        }
    }

    public void onRoomCreate(){
        // Do nothing
    }

    public void onRoomIn(Room.RoomMember memberData){
        // Do nothing
    }

    public void onRoomOut(Room.RoomMember memberData){
        // Do nothing
    }

    public void onRoomDestroy(Room.RoomMember memberData, Room.RoomDestroyReason reason){
        // Do nothing
    }

    public void onMessage(string eventId, string body){
        if(!mIsActive){
            return;
        }
    }

    public void onError(WSNLibClientError error){
        // Do nothing
    }

    public void onResponseTimeout(WSNLibResponse responseData){
    }

    /// <summary>
    /// Builds a snapshot of the current input. The time field lets the receiver overwrite its own
    /// timer with the sender's remaining time.
    /// </summary>
    public void sendOperateData(){
        if(mRoom != null && !mIsLaunch){
            WSUserBCData.OperateDataNotify sendData = new WSUserBCData.OperateDataNotify();

            BattleSystem battleSys = BattleSystem.Instance;
            sendData.vsid = mRoom.mMyVsid;
            sendData.chrId= battleSys.mPlChr1Index;
            sendData.dir  = new WSUserBCData.ObjVec3(
                battleSys.DragDir.x,
                battleSys.DragDir.y,
                battleSys.DragDir.z);
            sendData.mouseInfo = battleSys.MouseButtonInfo;
            sendData.time = WSCoopBattle.Instance.mOperationTimer;

            mRoom.sendMessage("OperateDataNotify", sendData);
        }
    }

    public void sendLaunch(WSUserBCData.ObjVec3 dir){
        if(mRoom != null && !mIsLaunch){
            // Uses the room member's own vsid. If there is no member, nothing is sent and the
            // flags stay unchanged, so a later call can still launch.
            Room.RoomMember myRoomMember = mRoom.getMyRoomMember();
            if(myRoomMember != null){
                WSUserBCData.LaunchNotify sendData = new WSUserBCData.LaunchNotify();

                BattleSystem battleSys = BattleSystem.Instance;
                sendData.vsid = myRoomMember.mVsid;
                sendData.chrId= battleSys.mPlChr1Index;
                sendData.dir = dir;

                mRoom.sendMessage("LaunchNotify", sendData);

                // After the launch, update stops counting down and sending, and later calls to
                // sendLaunch or sendOperateData do nothing.
                mIsLaunch = true;
                mIsStartOperate = false;
            }
        }
    }

    /// <summary>
    /// Not gated by mIsLaunch, so it can be sent after the launch. The receiver uses unitId as an
    /// index into PlList1.
    /// </summary>
    public void sendSkillUse(int unitId){
        if(mRoom != null){
            WSUserBCData.SkillUseNotify sendData = new WSUserBCData.SkillUseNotify();
            sendData.vsid = mRoom.mMyVsid;
            sendData.useUnitId = unitId;
            mRoom.sendMessage("SkillUseNotify", sendData);
        }
    }

    /// <summary>
    /// Carries only the sender's vsid. The receiver reacts by switching the battle's main step.
    /// </summary>
    public void sendBreakImpact(){
        if (mRoom != null){
            WSUserBCData.BreakImpactNotify sendData = new WSUserBCData.BreakImpactNotify();
            sendData.vsid = mRoom.mMyVsid;
            mRoom.sendMessage("BreakImpactNotify", sendData);
        }
    }

    /// <summary>
    /// Sets the same flags as a launch but sends nothing.
    /// </summary>
    public void forceInputEnd(){
        mIsLaunch = true;
        mIsStartOperate = false;
    }

    public void resetInput(){
        // Refills the shared timer and starts the countdown. It reads mRoom without a null check.
        WSCoopBattle.Instance.mOperationTimer = mRoom.mRoomInfo.operationTime;
        mIsStartOperate = true;
    }

}

/// <summary>
/// 待機処理ルームイベントハンドル.
/// </summary>
public class RoomEventWaiting : IRoomEvent {
    /// <summary>
    /// Stays false until the first operate data arrives, so update does not pull DragDir toward the
    /// initial zero vector.
    /// </summary>
    private bool mIsRcvOperate = false;
    /// <summary>
    /// Time since the latest direction was received; each receipt resets it to 0.
    /// </summary>
    private float mInterTime = 0;
    public bool mIsLaunch = false;
    private Vector3 mTargetDir = new Vector3(0, 0, 0);

    public Room mRoom { get; set; }
    public bool mIsActive { get; set; }

    ~RoomEventWaiting(){
    }

    public void init(){
        // Resets the timer and the flags for a new waiting turn. This also reads mRoom.mRoomInfo.
        WSCoopBattle.Instance.mOperationTimer = mRoom.mRoomInfo.operationTime;
        mIsRcvOperate = false;
        mIsLaunch = false;
        mInterTime = 0;
    }

    public void update (){
        if(!mIsActive){
            return;
        }

        if (mIsRcvOperate && !mIsLaunch){
            mInterTime += Time.deltaTime;
            // The fraction of one send interval since the last receipt, capped at 1. For example,
            // an interval of 0.1 with 0.05 elapsed gives t = 0.5.
            float t = mInterTime / mRoom.mRoomInfo.operationInterval;
            if (t > 1.0f){ t = 1.0f; }
            // Because the lerp starts from the current DragDir each frame, the direction closes in
            // on the target faster than linearly, and it lands on the target once t reaches 1.
            BattleSystem.Instance.DragDir = Vector3.Lerp(BattleSystem.Instance.DragDir, mTargetDir, t);
        }
    }

    public void onRoomCreate(){
        // Do nothing
    }

    public void onRoomIn(Room.RoomMember memberData){
        // Do nothing
    }

    public void onRoomOut(Room.RoomMember memberData){
        // Do nothing
    }

    public void onRoomDestroy(Room.RoomMember memberData, Room.RoomDestroyReason reason){
        // Do nothing
    }

    public void onMessage(string eventId, string body){
        if(!mIsActive){
            return;
        }

        // Ignores unknown event ids. Nothing is dispatched while the handler is inactive.
        switch(eventId){
            case "OperateDataNotify":
                onOperateDataNotify(body);
                break;
            case "LaunchNotify":
                onLaunchNotify(body);
                break;
            case "SkillUseNotify":
                onSkillUseNotify(body);
                break;
            case "BreakImpactNotify":
                onBreakImpactNotify(body);
                break;
            default:
                break;
        }
    }

    public void onError(WSNLibClientError error){
        // Do nothing
    }

    public void onResponseTimeout(WSNLibResponse responseData){
    }

    private void setTargetDir(WSUserBCData.ObjVec3 rcvDir){
        // Converts the received components to float and restarts the interpolation toward the new
        // target.
        mTargetDir.x = (float) rcvDir.x;
        mTargetDir.y = (float) rcvDir.y;
        mTargetDir.z = (float) rcvDir.z;
        mInterTime = 0;
        mIsRcvOperate = true;
    }

    private void onOperateDataNotify(string body){
        // Operate updates that arrive after the launch are dropped.
        if(mIsLaunch){
            return;
        }

        WSUserBCData.OperateDataNotify rcvData = WSConnect.parseMessage<WSUserBCData.OperateDataNotify>(body);
        // Bodies that fail to parse into a result are ignored.
        if (rcvData != null){
            // Syncs the local timer to the sender's remaining time.
            WSCoopBattle.Instance.mOperationTimer = (float) rcvData.time;
            BattleSystem.Instance.MouseButtonInfo = rcvData.mouseInfo;


            setTargetDir(rcvData.dir);

            // Re-arms a timeout for the next OperateDataNotify on every receipt. A launch or
            // forceInputEnd removes it.
            mRoom.addResponseTimeoutCheck("OperateDataNotify", string.Empty, mRoom.mRoomInfo.responseTimeout);
        }
    }

    private void onLaunchNotify(string body){
        WSUserBCData.LaunchNotify rcvData = WSConnect.parseMessage<WSUserBCData.LaunchNotify>(body);
        if (rcvData != null){
            // The character is picked by the local mPlChr1Index, not by the received chrId.
            AppCharacter chr = BattleSystem.Instance.AlivePlList1[BattleSystem.Instance.mPlChr1Index];

            Vector3 dir = new Vector3((float)rcvData.dir.x, (float)rcvData.dir.y, (float)rcvData.dir.z);
            Quaternion chrQua = new Quaternion();
            // Faces the character along the received direction, with world up as the up vector.
            chrQua.SetLookRotation(dir, Vector3.up);
            chr.transform.rotation = chrQua;
            chr.SetDir(dir);

            Debug.Log("==================================== Launch dir:{0}", dir);

            BattleSystem.Instance.UpdateNaviLines(dir, true);
            BattleSystem.Instance.CurrentChrForceShoot();
            mIsLaunch = true;

            // Once launched, no more operate updates are expected, so the pending timeout check is
            // removed.
            mRoom.removeResponseTimeoutCheck("OperateDataNotify");
        }
    }

    private void onSkillUseNotify(string body){
        WSUserBCData.SkillUseNotify rcvData = WSConnect.parseMessage<WSUserBCData.SkillUseNotify>(body);
        if (rcvData != null){
            // ElementAtOrDefault yields null for an out-of-range unit id, and such a message is
            // ignored.
            AppCharacter chr = BattleSystem.Instance.PlList1.ElementAtOrDefault(rcvData.useUnitId);
            if (chr == null){
                return;
            }
            chr.ReqForcePlaySkill();
            chr.UseSPSkillCheck();
        }
    }

    private void onBreakImpactNotify(string body){
        WSUserBCData.BreakImpactNotify rcvData = WSConnect.parseMessage<WSUserBCData.BreakImpactNotify>(body);
        if (rcvData != null){
            // A break-impact message only moves the battle to the break-shot demo wait step.
            BattleSystem.Instance.OrderMainStep = BattleSystem.eMSTEP.BREAKSHOT_DEMO_WAIT;
        }
    }

    public void sendPatternChat(int msgId, int chrId){
    }

    public void forceInputEnd(){
        mIsLaunch = true;
        if (mRoom != null){
            // Mirrors the launch path: it stops expecting operate updates without shooting.
            mRoom.removeResponseTimeoutCheck("OperateDataNotify");
        }
    }
};
