using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Music and sound effects by clip name, from ZendaRaData's clip lists. Unknown names are
    /// ignored. Nothing is audible here: the names of the music and the last sound are remembered.
    /// MusicStatus and SoundStatus switch them on and off and are kept in PlayerPrefs.
    /// </summary>
    [DisallowMultipleComponent]
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;

        private const string KEY_MUSIC_STATUS = "MusicStatus";
        private const string KEY_SOUND_STATUS = "SoundStatus";

        private Dictionary<string, AudioClip> musicDictionary = new Dictionary<string, AudioClip>();
        private Dictionary<string, AudioClip> toneDictionary = new Dictionary<string, AudioClip>();
        private string music;

        /// <summary>
        /// Name of the music that is playing, or null; null too while MusicStatus is off.
        /// </summary>
        public string CurrentMusic { get { return MusicStatus ? music : null; } }

        /// <summary>
        /// Name of the last sound played, or null.
        /// </summary>
        public string LastTone { get; private set; }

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
            AddClips(ZendaRaData.Instance.toneAudioClipList, toneDictionary);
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
                music = name;
            }
        }

        public void StopMusic()
        {
            music = null;
        }

        /// <summary>
        /// A sound effect from toneAudioClipList, unless SoundStatus is off.
        /// </summary>
        public void PlayTone(string name)
        {
            if (SoundStatus && name != null && toneDictionary.ContainsKey(name))
            {
                LastTone = name;
            }
        }
    }
}
