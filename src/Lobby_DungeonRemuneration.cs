using UnityEngine;

//ダンジョンリザルト画面用のロビークラス
public class Lobby_DungeonRemuneration : Lobby_Basic<Lobby_DungeonRemuneration> { }
