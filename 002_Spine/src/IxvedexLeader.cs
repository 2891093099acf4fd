/*
 * Reads the current leader from DataManager and looks up its data in DicLeader, where a leader id
 * of 0 means no leader. Only GetLeaderName checks for that; the other getters using
 * DataManager.ins.leader index DicLeader directly. GetLeaderAtlasName maps positions 1 to 4 to
 * sprite names, and unknown positions fall back to position 2's name.
 */
using UnityEngine;

public class IxvedexLeader
{
    public static bool HasLeader()
    {
        if (DataManager.ins.leader == 0)
            return false;

        return true;
    }

    public static int GetLeaderLevel()
    {
        return DataManager.ins.leaderLevel;
    }

    public static int GetPosition(int _leader)
    {
        return DicLeader.dicData[_leader].position;
    }
    public static int GetPosition()
    {
        return DicLeader.dicData[DataManager.ins.leader].position;
    }
    public static string GetLeaderPositionName()
    {
        return DicMsg.ToMsg(DicLeader.dicData[DataManager.ins.leader].position_name);
    }
    public static string GetLeaderAtlasName()
    {
        return GetLeaderAtlasName(DicLeader.dicData[DataManager.ins.leader].position);
    }
    public static string GetLeaderAtlasName(int _position)
    {
        switch(_position)
        {
            case 2: return "top_commander_wi";
            case 1: return "top_commander_chok";
            case 3: return "top_commander_oh";
            case 4: return "top_commander_huhan";
            default: return "top_commander_wi";
        }
    }

    public static string GetLeaderName()
    {
        if(HasLeader())
        {
            int leader = DataManager.ins.leader;
            return DicLeader.dicData[leader].name;
        }

        return DicMsg.ToMsg(20243);
    }
}
