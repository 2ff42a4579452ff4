/*
 * Extends the fight record with the book lesson being played (book, chapter, section, course and
 * lesson ids), the player's avatar, VIP level, score and team, and the names and scores of two
 * competing teams.
 */
using UnityEngine;

public class BookGameFightInfo : FightInfo
{
    public string Avatar;
    public int gameId;
    public int teacherId;
    public string bookId;
    public int chapter;
    public int section;
    public int vipLevel;
    public int score;
    public string TeamName;
    public string studyInfo;

    //课堂id
    public string CourseId;
    //课节id
    public string LessonsId;

    //战队
    public string teamAName;
    /// <summary>
    /// Team A and B each carry a name and score, separate from the player's own TeamName and score.
    /// </summary>
    public int teamAScore;
    public string teamBName;
    public int teamBScore;

    /// <summary>
    /// Leaves every field added here at its default value.
    /// </summary>
    public BookGameFightInfo()
        : base()
    {
    }

    /// <summary>
    /// Many neighbouring parameters share a type (string or int), so arguments passed in the wrong
    /// order still compile and land in the wrong fields; each argument is copied to the field of
    /// the same name.
    /// </summary>
    public BookGameFightInfo(int userId, string playerName, string Avatar, int gameId, int teacherId, string bookId, int chapter, int section, int vipLevel,
        int score, string TeamName, string studyInfo, string CourseId, string LessonsId, string teamAName, int teamAScore, string teamBName, int teamBScore)
        : base(userId, playerName)
    {
        this.Avatar = Avatar;
        this.gameId = gameId;
        this.teacherId = teacherId;
        this.bookId = bookId;
        this.chapter = chapter;
        this.section = section;
        this.vipLevel = vipLevel;
        this.score = score;
        this.TeamName = TeamName;
        this.studyInfo = studyInfo;

        this.CourseId = CourseId;
        this.LessonsId = LessonsId;

        this.teamAName = teamAName;
        this.teamAScore = teamAScore;
        this.teamBName = teamBName;
        this.teamBScore = teamBScore;
    }
}
