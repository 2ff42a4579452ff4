/*
 * Serializable shapes for a JSON reply: status and command fields plus a list of GameInfo entries,
 * each of which keeps every value, ids, chapter, section and times included, as a string.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameInfoResult
{

    public bool success;
    public string msg;
    public int resultCode;
    public int mainCommand;
    public int subCommand;
    public string account;
    /// <summary>
    /// Holds one entry per game record in the reply.
    /// </summary>
    public List<GameInfo> data;

}

[System.Serializable]
public class GameInfo
{
    public string teacherId;
    public string classLessonId;
    public string bookId;
    public string gameId;
    public string section;
    public string chapter;
    /// <summary>
    /// Kept as one string; any parsing into scores is left to the reader.
    /// </summary>
    public string scoreList;
    public string createTime;
    public string status;
}
