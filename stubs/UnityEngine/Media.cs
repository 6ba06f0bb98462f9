// Part of the engine's stand-in (stubs/UnityEngine): sprites and sound. Nothing is drawn or heard.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A track of length seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// Plays its clip from the beginning; it counts as playing for the clip's length of frame time.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        private float? startTime;

        public bool isPlaying => startTime != null && Time.time - startTime < clip.length;

        public void Play() => startTime = Time.time;
    }
}
