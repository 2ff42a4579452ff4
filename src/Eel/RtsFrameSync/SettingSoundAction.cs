/*
 * Carries three volume values, bgSound, gameSound and wordSound, and applies them when executed.
 * They travel as UTF-8 JSON through the nested SettingSoundData and are assigned as they are, with
 * no range check.
 */
namespace Eel.RtsFrameSync
{
    using System.Text;
    using UnityEngine;

    public class SettingSoundAction : FightActorAction
    {
        int bgSound;
        int gameSound;
        int wordSound;

        public SettingSoundAction()
        {
        }

        /// <summary>
        /// No actor id is passed to the base, so the command is tied to no actor.
        /// </summary>
        public SettingSoundAction(int bgSound, int gameSound, int wordSound)
        {
            this.bgSound = bgSound;
            this.gameSound = gameSound;
            this.wordSound = wordSound;
        }

        public override NetActionType NetActionType => NetActionType.PVSZ_SETTINGSOUND;

        public override void GetFrom(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.GetFrom(cmd);
            var sound = new SettingSoundData();
            sound.Load(cmd.data);
            // Fields missing from the JSON stay at 0, because FromJsonOverwrite leaves them
            // untouched on a freshly made SettingSoundData.
            bgSound =sound.bgSound;
            gameSound = sound.gameSound;
            wordSound = sound.wordSound;
        }

        /// <summary>
        /// userId is not consulted: any client that executes the command overwrites its own
        /// AudioManager statics and GameMgr.wordSound with the values it carries.
        /// </summary>
        public override void ExecAction()
        {
            base.ExecAction();
            // bgSound goes to the music volume setting and gameSound to the sound volume setting.
            AudioManager._musicVolumeSetting = bgSound;
            AudioManager._soundVolumeSetting = gameSound;
            SingletonMonoBehaviour<GameMgr>.Instance.wordSound = wordSound;
        }

        public override void SaveTo(com.lormenia.game.protobuf.data.pbFightCmd cmd)
        {
            base.SaveTo(cmd);

            var data = new SettingSoundData(bgSound, gameSound, wordSound);
            cmd.data = data.Save();
        }

        /// <summary>
        /// The public field names are the JSON keys and must match on the sending and the receiving
        /// side.
        /// </summary>
        [System.Serializable]
        class SettingSoundData
        {
            public int bgSound;
            public int gameSound;
            public int wordSound;

            public SettingSoundData()
            {
            }

            public SettingSoundData(int bgSound, int gameSound, int wordSound)
            {
                this.bgSound = bgSound;
                this.gameSound = gameSound;
                this.wordSound = wordSound;
            }

            public void Load(byte[] data)
            {
                JsonUtility.FromJsonOverwrite(Encoding.UTF8.GetString(data), this);
            }

            public byte[] Save()
            {
                var data = JsonUtility.ToJson(this);
                return Encoding.UTF8.GetBytes(data);
            }
        }
    }
}
