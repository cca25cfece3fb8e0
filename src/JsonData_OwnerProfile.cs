/// <summary>
/// GetUserData の data (UserProfile)
/// </summary>
public class JsonData_OwnerProfile : LitJson.JsonData
{
}
