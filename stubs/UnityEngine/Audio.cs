// Stand-in for UnityEngine's AudioClip (a blank placeholder with a name) and AudioSource, which
// prints what it plays.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        // Clips have no length here, so a sound plays until Stop.
        bool playing;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = true;
            Debug.Log("AudioSource plays " + clip.name);
        }

        public void Stop()
        {
            if (playing)
            {
                playing = false;
                Debug.Log("AudioSource stops");
            }
        }
    }
}
