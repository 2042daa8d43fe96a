using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Music and sound effects by clip name, from ZendaRaData's clip lists. Unknown names are
    /// ignored. Nothing is audible here: the current music name is remembered.
    /// </summary>
    [DisallowMultipleComponent]
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        private const string KEY_MUSIC_STATUS = "MusicStatus";
        private const string KEY_SOUND_STATUS = "SoundStatus";

        private Dictionary<string, AudioClip> musicDictionary = new Dictionary<string, AudioClip>();

        /// <summary>
        /// Name of the music that is playing, or null.
        /// </summary>
        public string CurrentMusic { get; private set; }

        public bool MusicStatus
        {
            get { return PlayerPrefs.GetInt(KEY_MUSIC_STATUS, 1) == 1; }
            set { PlayerPrefs.SetInt(KEY_MUSIC_STATUS, value ? 1 : 0); }
        }

        public bool SoundStatus
        {
            get { return PlayerPrefs.GetInt(KEY_SOUND_STATUS, 1) == 1; }
            set { PlayerPrefs.SetInt(KEY_SOUND_STATUS, value ? 1 : 0); }
        }

        void Awake()
        {
            Instance = this;
            AddClips(ZendaRaData.Instance.musicAudioClipList, musicDictionary);
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Clips are keyed by the last segment of their name, so "Audio/homebg" answers "homebg".
        /// </summary>
        private static void AddClips(List<AudioClip> clips, Dictionary<string, AudioClip> dictionary)
        {
            if (clips == null)
            {
                return;
            }
            foreach (AudioClip clip in clips)
            {
                if (clip == null)
                {
                    continue;
                }
                string name = clip.name.Substring(clip.name.LastIndexOf('/') + 1);
                dictionary[name] = clip;
            }
        }

        public void PlayMusic(string name)
        {
            if (musicDictionary.ContainsKey(name))
            {
                CurrentMusic = name;
            }
        }

        public void StopMusic()
        {
            CurrentMusic = null;
        }

        /// <summary>
        /// A sound effect from toneAudioClipList; nothing is audible headless, so it is a no-op.
        /// </summary>
        public void PlayTone(string name)
        {
        }
    }
}
