/*
 * Lists the load-stream component types the main lobby screen needs. Lobby's collection property
 * creates this with its own gameObject and hands it to the base class through
 * getLSUserCollectionClass.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ロビー系のロードストリームユーザークラス
/// </summary>
/// <typeparam name="T"></typeparam>
public class LSUser_Lobby<T> : ILoadStreamUserCollection<T>
{
    /// <summary>
    /// The types come back in the order written, and a new array is built on every call.
    /// </summary>
    public override Type[] List()
    {
        return new Type[] 
        {
            typeof(LoadJsons_AdvList),
            typeof(LoadJsons_AdvList2),
            typeof(LoadJsons_AdvSubList),
            typeof(LoadJsons_AdvSubList2),
            typeof(LoadJsons_AdvList2),
            typeof(LoadJsons_AdvViewList),
            typeof(LoadJsons_GetDeckDataAll),
            typeof(LoadJsons_GetRaidDeckDataAll),
            typeof(LoadJsons_BannerList),
            typeof(LoadJsons_GetCombineCampaign),
            typeof(LoadJsons_GetMissionList),
            typeof(LoadJsons_TutorialSpeech),
            typeof(LoadJsons_GetRaidBattleBanner),
        };
    }
}
