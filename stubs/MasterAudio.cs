// Stand-in for MasterAudio (DarkTonic.MasterAudio): only the members the game's scripts call. No
// sound is made: it logs each sound it plays with the master volume, and each change of a volume.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        private static float masterVolume = 1f;
        private static float playlistVolume = 1f;

        static MasterAudio()
        {
            Engine.Resetting += () => masterVolume = playlistVolume = 1f;
        }

        public static float MasterVolumeLevel
        {
            get { return masterVolume; }
            set { Change(ref masterVolume, value, "master"); }
        }

        public static float PlaylistMasterVolume
        {
            get { return playlistVolume; }
            set { Change(ref playlistVolume, value, "music"); }
        }

        private static void Change(ref float volume, float value, string which)
        {
            if (volume != value)
                Debug.Log("MasterAudio: " + which + " volume " + value);
            volume = value;
        }

        public static void PlaySound(string sType)
        {
            Debug.Log("MasterAudio: play " + sType + " at volume " + masterVolume);
        }
    }
}
