public class Lobby_OtherAdvSubList : Lobby_Basic<Lobby_OtherAdvSubList>
{
    void Start()
    {
        // Note that AddComponent has no effect when the component is attached to a
        // disabled GameObject. If you want to add a component to a disabled GameObject
        // you can use GameObject.SetActive to activate the GameObject (ensure that the 
        // GameObject is activated in the first frame), or build the component manually.
        // Note little known gotcha relevant in Awake context:
        // The GameObject.SetActive GameObject will not actually be set to active until
        // the wait for the next frame update has completed

        var cp = gameObject.GetComponent<LoadJsons_TrajectoryList>();
        // The old loader is replaced so that each Start gets a fresh one. Destroy takes effect at
        // the end of the frame, so both exist briefly.
        if (cp != null)
            Destroy(cp);

        cp = gameObject.AddComponent<LoadJsons_TrajectoryList>();
    }
}
