/*
 * Binds one team-panel row's avatar, name, score and wrong-words widgets so that other code can
 * write into them. Awake fills each field the prefab left unset from the child of the matching
 * name: Icon, Name, Score or Wrong.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Eel.UGUI
{
    /// <summary>
    /// One player of the team panel: avatar, name, right/wrong count and wrong words.
    /// </summary>
    public class UIFightPlayerItemView : UIViewBase
    {
        #region 成员变量

        [SerializeField]
        public Image icon_image;

        [SerializeField]
        public Text name_text;

        [SerializeField]
        public Text score_text;

        [SerializeField]
        public Text wrong_text;

        #endregion

        #region 初始化

        private void Awake()
        {
            InitUI();

            AddEvent();
        }

        /// <summary>
        /// Only null fields are looked up, so references wired in the prefab stay as they are.
        /// </summary>
        private void InitUI()
        {
            if (icon_image == null)
            {
                icon_image = transform.Find<Image>("Icon");
            }

            if (name_text == null)
            {
                name_text = transform.Find<Text>("Name");
            }

            if (score_text == null)
            {
                score_text = transform.Find<Text>("Score");
            }

            if (wrong_text == null)
            {
                wrong_text = transform.Find<Text>("Wrong");
            }
        }

        #endregion

        #region 功能函数

        private void AddEvent()
        {

        }

        #endregion
    }
}
