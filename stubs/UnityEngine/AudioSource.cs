// Stand-in for UnityEngine.AudioSource: keeps the play state; there is no sound.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }

        [SerializeField] float m_Volume = 1f;

        /// <summary>
        /// Unlike Unity, playback never ends by itself here.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }
}
