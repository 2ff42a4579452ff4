/*
 * Plays Sound table rows by id through two AudioSources, each made on first use and kept across
 * scene loads. The music source gets a new clip and restarts on each PlayMusic call, while every
 * effect shares one source through PlayOneShot. Ids with no row are ignored. Clips are loaded
 * synchronously through AssetMgr.Load.
 */
using ConfigTable;
using Eel.AssetBundles;
using UnityEngine;

namespace Eel
{
    /// <summary>
    /// Plays the Sound table's clips: one music track and any number of effects, at the row's
    /// volume scaled by the music or sound setting (0..100).
    /// </summary>
    public static class AudioManager
    {
        public static int _musicVolumeSetting = 100;
        public static int _soundVolumeSetting = 100;

        private static AudioSource _music;
        private static AudioSource _sound;

        /// <summary>
        /// The clip is captured in the callback, so this only works because AssetMgr.Load invokes
        /// its callback before returning.
        /// </summary>
        private static AudioClip Clip(SoundRef sound)
        {
            AudioClip clip = null;
            AssetMgr.Instance.Load<AudioClip>(sound.name, (path, c) => clip = c, "");
            return clip;
        }

        /// <summary>
        /// Passing the field by ref lets one helper create and store either the music or the
        /// effects source.
        /// </summary>
        private static AudioSource Source(ref AudioSource source, string name)
        {
            if (source == null)
            {
                GameObject go = new GameObject(name);
                Object.DontDestroyOnLoad(go);
                source = go.AddComponent<AudioSource>();
            }
            return source;
        }

        public static void PlayMusic(int id)
        {
            SoundRef sound = SoundRefMgr.Get(id);
            if (sound == null)
            {
                return;
            }
            AudioSource music = Source(ref _music, "Music");
            music.clip = Clip(sound);
            music.loop = sound.loop;
            // The setting scales the row's volume linearly: 100 keeps it as it is and 50 halves
            // it.
            music.volume = sound.volume * _musicVolumeSetting / 100f;
            music.Play();
        }

        public static void PlayAudio(int id)
        {
            SoundRef sound = SoundRefMgr.Get(id);
            if (sound == null)
            {
                return;
            }
            Source(ref _sound, "Sound").PlayOneShot(Clip(sound), sound.volume * _soundVolumeSetting / 100f);
        }
    }
}
