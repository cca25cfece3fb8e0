/// <summary>
/// Lobi screen. Start looks up the LLState_Lobby_Lobi state. On each Update, if that state's
/// onBackKey is set, it clears the flag, plays the cancel sound and switches back to the home
/// state.
/// </summary>
public class Lobby_Lobi : Lobby_Basic<Lobby_Lobi>
{
    private LLState_Lobby_Lobi lobbyclass;
    private string onBackKeyMethod;

    private void Start()
    {
        this.lobbyclass = BackGroundFrame.getInstance().getAdditionStateInstance<LLState_Lobby_Lobi>();
    }
    void Update()
    {
        if (this.lobbyclass != null && this.lobbyclass.onBackKey)
        {
            this.lobbyclass.onBackKey = false;
            SystemBase<AudioManager2>.Instance.ReqSE("se_Cancel", null);
            APEvent_Lobby_Home.callInformationWindow(typeof(LLState_Lobby_Home));
            APEvent_Lobby_ChildBase.changeState(typeof(LLState_Lobby_Home));
        }
    }
}
