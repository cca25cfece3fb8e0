/*
 * Holds data only, with no methods: a user name, leader and sub unit stats, combined totals, and
 * room connection and matching fields.
 */
using System;
using UnityEngine;
/// <summary>
/// The Serializable attribute lets serializers that honor it, such as Unity's, store these public
/// fields.
/// </summary>
[System.Serializable]
public class PublicStatus
{
	public string mUserName;
	public string mLeaderSkillId;
	public int mInventoryIdLeader;
	public int mLevelLeader;
	public int mLimitBreakLeader;
	public int mAwakeLevelLeader;
	public int mInventoryIdSub;
	public int mLevelSub;
	public int mLimitBreakSub;
	public int mAwakeLevelSub;
	public int mAttackTotal;
	public int mHpTotal;
	public string mRoomId;
	public string mHost;
	public uint mPort;
	public string mServerVersion;
	public string mPass;
	public string mDeckId;
	public bool mUserHost;
	public uint mMatchingId;
	public Room mClient;
	public string mPartnerIds;
	public int mAwRank;
	public int mAwPoint;
}
