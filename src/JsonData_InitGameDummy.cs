/// InitGame の応答 (読まない)
public class JsonData_InitGameDummy : LitJson.JsonData { }
