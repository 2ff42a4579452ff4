namespace Eel.LocalData
{
    /// <summary>
    /// This run's lesson: who plays (a student, or the teacher) and which part of which book the
    /// questions come from.
    /// </summary>
    public class PvZInitData : SingletonSpawningMonoBehaviour<PvZInitData>
    {
        public StudentData StudentData;
        public TeacherData TeacherData;
        public GameData GameData;

        public void Clear()
        {
            StudentData = null;
            TeacherData = null;
            GameData = null;
        }
    }

    public class StudentData
    {
        public string LessonsId;
    }

    public class TeacherData
    {
        public string LessonsId;
    }

    public class GameData
    {
        public string Bookid;
        public string Chapter;
        public string Section;
    }

    /// <summary>
    /// Local data access, listed for the Lua binding.
    /// </summary>
    public static class LocalDataHelper
    {
    }
}
