using System;
using System.Collections.Generic;
using Eel.AssetBundles;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// One word question: the word with its translation and score, three wrong words in each
    /// language, and the word's recording.
    /// </summary>
    [Serializable]
    public class Topic
    {
        [Serializable]
        public class Word
        {
            public string word;
            public string translate;
            public int score;
        }

        public Word WordInfo;
        public List<string> WrongWord_en = new List<string>();
        public List<string> WrongWord_zh = new List<string>();
        public string voice;

        /// <summary>
        /// The recording as a file URL, as GameMgr.PlayMp3 takes it.
        /// </summary>
        public string VoicePath
        {
            get { return "file://" + Application.dataPath + "/Res/" + voice; }
        }
    }

    /// <summary>
    /// The questions of one section of one book.
    /// </summary>
    [Serializable]
    public class QuestionBank
    {
        public string bookid;
        public int chapter;
        public int section;
        public List<Topic> topics = new List<Topic>();

        /// <summary>
        /// A topic drawn with the fight's shared random sequence, so every client draws the same.
        /// </summary>
        public Topic GetTopic()
        {
            return topics[RandomManager.Range(0, topics.Count)];
        }
    }

    /// <summary>
    /// The question banks of QuestionBank/QuestionBank.json, keyed "bookid-chapter-section".
    /// </summary>
    public class QBManager
    {
        [Serializable]
        private class BankFile
        {
            public List<QuestionBank> banks = new List<QuestionBank>();
        }

        private static QBManager _instance;

        public Dictionary<string, QuestionBank> DicQuestionBank = new Dictionary<string, QuestionBank>();

        public static QBManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new QBManager();
                    AssetMgr.Instance.Load<TextAsset>("QuestionBank/QuestionBank.json", (path, text) =>
                    {
                        foreach (QuestionBank bank in JsonUtility.FromJson<BankFile>(text.text).banks)
                        {
                            _instance.DicQuestionBank[string.Format("{0}-{1}-{2}", bank.bookid, bank.chapter, bank.section)] = bank;
                        }
                    }, "");
                }
                return _instance;
            }
        }
    }
}
