using UnityEngine;

/// [description]
/// enddummy api response user data
public class JsonData_QuestEndDummy : LitJson.JsonData { }
