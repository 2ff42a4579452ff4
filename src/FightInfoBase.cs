/*
 * Serializable record of a user id and player name; Save writes its serializable fields as UTF-8
 * JSON through JsonUtility and Load overwrites this instance from such bytes.
 */
using UnityEngine;
using System.Text;
using System;

[Serializable]
public class FightInfoBase
{
    public int userId;
    public string playerName;

    public FightInfoBase()
    {
    }
    public FightInfoBase(int userId, string playerName)
    {
        this.userId = userId;
        this.playerName = playerName;
    }

    public void Load(byte[] data)
    {
        string jsonStr = Encoding.UTF8.GetString(data);
        // Fields missing from the JSON keep their current values instead of being reset.
        JsonUtility.FromJsonOverwrite(jsonStr, this);
    }

    public byte[] Save()
    {
        string data = JsonUtility.ToJson(this);
        return Encoding.UTF8.GetBytes(data);
    }
}
